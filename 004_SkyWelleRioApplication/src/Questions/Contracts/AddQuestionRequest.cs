/*
 * Holds the fields for adding a question to a property and checks them with FluentValidation. The
 * property id must form a valid Id value object, the question text is required, both texts are
 * capped at 150 characters, and the appraisal method must be a defined, non-default enum value.
 */
using Sky.WelleRio.Application.Questions;
using FluentValidation;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Questions.Contracts
{
    public class AddQuestionRequest
    {
        public int PropertyId { get; set; }
        public string QuestionText { get; set; }
        public string? QuestionTextAlternate { get; set; }
        public AppraisalMethods AppraisalMethod { get; set; }
        public int? AnswerMaximumCharactersCount { get; set; }
    }

    public class AddQuestionRequestValidator : AbstractValidator<AddQuestionRequest>
    {
        public AddQuestionRequestValidator()
        {
            // Each rule stops at its first failing check, so an empty QuestionText reports only
            // NotEmpty and not MaximumLength.
            RuleLevelCascadeMode = CascadeMode.Stop;
            RuleFor(x => x)
                .NotNull()
                .NotEmpty();

            RuleFor(x => x.PropertyId)
                .NotNull()
                .MustBeValueObject(id => Id.Create(id, nameof(AddQuestionRequest.PropertyId)));

            RuleFor(x => x.QuestionText)
                .NotEmpty()
                .MaximumLength(150);

            RuleFor(x => x.QuestionTextAlternate)
                .MaximumLength(150);

            RuleFor(x => x.AppraisalMethod)
                .NotEmpty()
                .IsInEnum();

            // A null count skips this rule, so the limit is optional, but a value of 0 or less
            // fails.
            When(x => x.AnswerMaximumCharactersCount.HasValue, () =>
            {
                RuleFor(x => x.AnswerMaximumCharactersCount)
                    .NotEmpty()
                    .GreaterThan(0);
            });
        }
    }
}
