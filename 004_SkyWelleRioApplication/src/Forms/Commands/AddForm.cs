/*
 * Creates a form for a property after checking the request against stored data. The Command trims
 * its names and turns a blank alternate name into null. The Handler loads the property with its
 * preferences and the cluster preferences, then runs ValidateForm. It then takes the next form id
 * within the property, builds the form through the domain factory, adds it to the form repository
 * and returns the new id. Each step returns the first error it meets, and the form is added only
 * after every check and the factory succeed.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Forms.Contracts;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.Questions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Question = Sky.WelleRio.Domain.Questions.Question;

namespace Sky.WelleRio.Application.Forms.Commands;

public static class AddForm
{
    public sealed class Command : ICommand<Result<int, Error>>
    {
        /// <summary>
        /// Private, so Create is the way in. Trimming here means later checks and the stored form
        /// see "Intake" rather than " Intake ".
        /// </summary>
        private Command
        (
            Id propertyId,
            string formName,
            string? formNameAlternate,
            Id appraisalTypeId,
            List<FormSectionInfo> formSectionInfos
        )
        {
            PropertyId = propertyId;
            FormName = formName.Trim();
            // A null, empty or whitespace-only alternate name becomes null, so the alternate-name
            // checks treat it as absent.
            FormNameAlternate = !string.IsNullOrWhiteSpace(formNameAlternate) ? formNameAlternate.Trim() : null;
            AppraisalTypeId = appraisalTypeId;
            FormSections = formSectionInfos;
        }

        public Id PropertyId { get; private set; }

        public string FormName { get; private set; }

        public string? FormNameAlternate { get; private set; }

        public Id AppraisalTypeId { get; private set; }

        public List<FormSectionInfo> FormSections { get; private set; }

        public static Command Create
            (
                Id propertyId,
                string formName,
                string? formNameAlternate,
                Id appraisalTypId,
                List<FormSectionInfo> formSectionInfos
            ) => new Command(propertyId, formName, formNameAlternate, appraisalTypId, formSectionInfos);
    }

    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<int, Error>>, Result<int, Error>>
    {
        private readonly IRepository<Form> _formRepo;
        private readonly IReadOnlyRepository<Form> _formReadRepo;
        private readonly IReadOnlyRepository<FormSection> _formSectionReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<Question> _questionReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        /// <summary>
        /// Set in Handle just before the form is built and read back for the returned id; it stays
        /// on the handler instance between calls.
        /// </summary>
        private Id? formId = null;

        public Handler
            (
                IRepository<Form> formRepo,
                IReadOnlyRepository<Form> formReadRepo,
                IReadOnlyRepository<Property> propertyReadRepo,
                IReadOnlyRepository<FormSection> formSectionReadRepo,
                IReadOnlyRepository<Question> questionReadRepo,
                GetClusterPreferences getClusterPreferences
            )
        {
            _formRepo = formRepo;
            _formReadRepo = formReadRepo;
            _formSectionReadRepo = formSectionReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _questionReadRepo = questionReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<int, Error>> Handle(CommandEnvelope<Command, Result<int, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // The specification loads the property together with its preferences, which the next
            // check needs.
            var propResult = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(command.PropertyId)).TryFirst();
            if (propResult.HasNoValue)
                return Task.FromResult<Result<int, Error>>(Error.NotFound("Property", "Property", command.PropertyId));

            // A property that exists but has no preferences gets its own NotFound, keyed on the
            // same property id.
            var propertyPreferences = propResult.Value.PropertyPreferences;
            if (propertyPreferences is null)
                return Task.FromResult<Result<int, Error>>(Error.NotFound("PropertyPreferences", "PropertyPreferences", command.PropertyId));

            // UseAlternateNames from the cluster preferences is passed to both validation and the
            // form factory, so they follow the same rule.
            var preferencesResult = _getClusterPreferences.GetData();
            if (preferencesResult.IsFailure)
                return Task.FromResult<Result<int, Error>>(preferencesResult.Error);

            var validationResult = ValidateForm(command, preferencesResult.Value.UseAlternateNames, propertyPreferences);
            if (validationResult.IsFailure)
                return Task.FromResult<Result<int, Error>>(validationResult.Error);

            // Form ids are numbered within the property.
            formId = _formRepo.GetNextId(f => f.FormId, f => f.PropertyId == command.PropertyId);
            // The factory can still reject the input after validation, and then nothing is added.
            var form = Form.Factory.Create(command.PropertyId, formId, command.FormName, command.FormNameAlternate,
                command.AppraisalTypeId, command.FormSections, preferencesResult.Value.UseAlternateNames);
            if (form.IsFailure)
                return Task.FromResult<Result<int, Error>>(form.Error);

            _formRepo.Add(form.Value);

            return Task.FromResult<Result<int, Error>>(formId.Value);
        }

        /// <summary>
        /// Returns true when all checks pass, otherwise the first error, in this order: name clash,
        /// alternate name, unknown question, appraisal method mismatch, modified flag without a
        /// question id.
        /// </summary>
        private Result<bool, Error> ValidateForm
            (
                Command command,
                bool useAlternateNames,
                PropertyPreferences propertyPreferences
            )
        {
            // The comparison ignores case and only looks within the same property, so "intake"
            // clashes with a stored "INTAKE" there but not with one in another property.
            var formAlreadyExist = _formReadRepo.GetAll()
                .Where(f => f.PropertyId == command.PropertyId && f.FormName.ToLower() == command.FormName.Trim().ToLower())
                .Any();
            if (formAlreadyExist) return Error.ValueAlreadyExist(nameof(Command.FormName), nameof(Command.FormName), command.FormName);

            // When the cluster does not use alternate names, the alternate name is neither
            // required nor checked for clashes.
            if (useAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(command.FormNameAlternate))
                    return Error.ValueRequired(nameof(Command.FormNameAlternate), nameof(Command.FormNameAlternate));

                // Stored forms without an alternate name are skipped so they never count as a
                // clash.
                formAlreadyExist = _formReadRepo.GetAll()
                    .Where(f => f.PropertyId == command.PropertyId && f.FormNameAlternate != null && f.FormNameAlternate.ToLower() == command.FormNameAlternate.Trim().ToLower())
                    .Any();

                if (formAlreadyExist)
                    return Error.ValueAlreadyExist(nameof(Command.FormNameAlternate), nameof(Command.FormNameAlternate), command.FormNameAlternate);
            }

            // Ids from every section are gathered and deduplicated, so one query loads only those
            // questions that belong to this property, along with their appraisal method.
            var questionIds = command.FormSections.SelectMany(s => s.Questions).ToList().Select(q => q.QuestionId).Distinct().ToList();
            var validQuestions = _questionReadRepo.GetAll()
                .Where(question => question.PropertyId == command.PropertyId && questionIds.Contains(question.QuestionId))
                .Select(question => new
                {
                    QuestionId = question.QuestionId,
                    AppraisalMethodId = question.AppraisalMethodId
                })
                .ToList();

            foreach (var formSection in command.FormSections)
            {
                var sectionQuestionIds = formSection.Questions.Select(q => q.QuestionId).Distinct().ToList();
                var validQuestionIds = validQuestions.Where(q => sectionQuestionIds.Contains(q.QuestionId)).Select(q => q.QuestionId).ToList();

                // Counts differ when an id is unknown, belongs to another property, or is null.
                // Null ids are skipped when picking the error, so for section ids {5, null} with 5
                // valid the counts are 2 and 1, yet no error is returned.
                if (validQuestionIds.Count() != sectionQuestionIds.Count())
                {
                    var invalidId = sectionQuestionIds.Where(q => q != null && !validQuestionIds.Contains(q)).FirstOrDefault();
                    if (invalidId != null)
                        return Error.NotFound("QuestionId", "QuestionId", invalidId);
                }

                // Picks the title used in the error message: the alternate title only when
                // alternate names are on and the section has one.
                var formSectionTitle = !useAlternateNames || string.IsNullOrWhiteSpace(formSection.SectionTitleAlternate)
                                        ? formSection.SectionTitle : formSection.SectionTitleAlternate;

                // A question fails when its stored appraisal method differs from its section's;
                // questions without an id never match a stored question and pass this check.
                var invalidQuestionAppraisalMethod = formSection.Questions
                    .Where(sectionQuestion => validQuestions.Any(q => q.QuestionId == sectionQuestion.QuestionId 
                                                                && q.AppraisalMethodId != formSection.AppraisalMethodId))
                    .FirstOrDefault();

                if (invalidQuestionAppraisalMethod != null)
                    return FormSectionQuestion.InvalidQuestionAppraisalMethod(formSectionTitle);

                // A question without an id cannot be marked as having modified details.
                var invalidQuestionModificationData = formSection.Questions
                    .Where(sectionQuestion => sectionQuestion.QuestionId == null && sectionQuestion.IsQuestionDetailsModified == true)
                    .FirstOrDefault();

                if (invalidQuestionModificationData != null)
                    return Error.ValueInvalid(nameof(invalidQuestionModificationData.IsQuestionDetailsModified), nameof(invalidQuestionModificationData.IsQuestionDetailsModified));
            }

            return true;
        }
    }
}
