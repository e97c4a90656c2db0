/*
 * Defines the request for adding a form to a property and the FluentValidation rules checked on
 * it. The form has names, an appraisal type and numbered sections, and each section holds numbered
 * questions. The validator checks the top-level fields itself and passes each section to
 * SectionValidator.
 */
using FluentValidation;
using System.Collections.Generic;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Forms.Contracts
{
    public class AddFormRequest
    {
        public int PropertyId { get; set; }
        public AppraisalTypes AppraisalType { get; set; }
        public string FormName { get; set; }
        public string FormNameAlternate { get; set; }
        public List<Section> Sections { get; set; }
    }

    public class Section
    {
        public int SectionNumber { get; set; }
        public string SectionTitle { get; set; }
        public string SectionTitleAlternate { get; set; }
        /// <summary>
        /// Competency, Skill, FreeWriting
        /// </summary>
        public AppraisalMethods AppraisalMethod { get; set; }
        public List<Question> Questions { get; set; }
    }

    public class Question
    {
        /// <summary>
        /// Id of an existing question
        /// </summary>
        public int? QuestionId { get; set; }
        public int QuestionNumber { get; set; }
        public string QuestionText { get; set; }
        public string QuestionTextAlternate { get; set; }
        public int? AnswerMaximumCharactersCount { get; set; }
        public bool IsQuestionDetailsModified { get; set; }
    }

    public class AddFormRequestValidator : AbstractValidator<AddFormRequest>
    {
        public AddFormRequestValidator()
        {

            // With CascadeMode.Stop each rule stops at its first failure, so a PropertyId of 0
            // reports only the NotEmpty error and never reaches Id.Create.
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x)
                .NotEmpty();

            RuleFor(x => x.PropertyId)
                .NotEmpty()
                .MustBeValueObject(x => Id.Create(x, nameof(AddFormRequest.PropertyId)));

            RuleFor(x => x.FormName)
                .NotEmpty()
                .MaximumLength(50);

            // There is no NotEmpty rule here, so a null or empty alternate name passes and only a
            // length above 50 fails.
            RuleFor(x => x.FormNameAlternate)
                .MaximumLength(50);

            // NotEmpty rejects the enum's zero value even if it is a defined member, and IsInEnum
            // then rejects numbers outside the enum.
            RuleFor(x => x.AppraisalType)
                .NotEmpty()
                .IsInEnum();

            RuleForEach(x => x.Sections)
                .SetValidator(new SectionValidator());
        }
    }
}
