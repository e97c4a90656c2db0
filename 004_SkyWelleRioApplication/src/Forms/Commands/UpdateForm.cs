/*
 * Handles a command that updates a property's form: its name, its alternate name and its sections.
 * Handle loads the property and requires its preferences, then reads cluster preferences, whose
 * UseAlternateNames flag drives both CanHandle's validation and the domain calls. CanHandle checks
 * that the form exists and that its names don't clash with the property's other forms. It also
 * checks that section questions belong to the property and match the section's appraisal method.
 * Only after that are the loaded form's sections replaced or updated, and the main info is updated
 * last.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Forms.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.Questions;
using Sky.WelleRio.Domain.Questions.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Forms.Commands;

public static class UpdateForm
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        /// <summary>
        /// Stores the name trimmed and turns a blank or whitespace alternate name into null, so
        /// later checks see either null or a trimmed value; the section list is kept as given,
        /// possibly null.
        /// </summary>
        private Command(Id propertyId, Id formId, string formName, string formNameAlternate, List<FormSectionInfo> formSectionInfos)
        {
            PropertyId = propertyId;
            FormId = formId;
            FormName = formName.Trim();
            FormNameAlternate = !string.IsNullOrWhiteSpace(formNameAlternate) ? formNameAlternate.Trim() : null;
            FormSections = formSectionInfos;
        }

        public Id PropertyId { get; private set; }
        public Id FormId { get; private set; }
        public string FormName { get; private set; }
        public string FormNameAlternate { get; private set; }
        public List<FormSectionInfo> FormSections { get; private set; }

        /// <summary>
        /// The only way to build a Command, since the constructor is private.
        /// </summary>
        public static Command Create(Id propertyId, Id formId, string formName, string formNameAlternate,
            List<FormSectionInfo> formSectionInfos) => new(propertyId, formId, formName, formNameAlternate, formSectionInfos);
    }

    /// <summary>
    /// Runs synchronously and wraps every outcome, success or error, in a completed Task; a failure
    /// returns at the first check that fails.
    /// </summary>
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<Form> _formRepo;
        private readonly IReadOnlyRepository<Form> _formReadRepo;
        private readonly IReadOnlyRepository<FormSection> _formSectionReadRepo;
        private readonly IReadOnlyRepository<FormSectionQuestion> _formSectionQuestionReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<Question> _questionReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        private Id formId = null;

        public Handler(IRepository<Form> formRepo, IReadOnlyRepository<Form> formReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo, IReadOnlyRepository<FormSection> formSectionReadRepo,
            IReadOnlyRepository<FormSectionQuestion> formSectionQuestionReadRepo,
            IReadOnlyRepository<Question> questionReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _formRepo = formRepo;
            _formReadRepo = formReadRepo;
            _formSectionReadRepo = formSectionReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _questionReadRepo = questionReadRepo;
            _formSectionQuestionReadRepo = formSectionQuestionReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request,
            CancellationToken cancellationToken)
        {
            var command = request.Command;

            // The property must exist and carry preferences; both failures give NotFound keyed by
            // the property id.
            var propResult =
                _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(command.PropertyId)).TryFirst();
            if (propResult.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound("Property", "Property",
                    command.PropertyId));

            var propertyPreferences = propResult.Value.PropertyPreferences;
            if (propertyPreferences is null)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound("PropertyPreferences",
                    "PropertyPreferences", command.PropertyId));

            #region Validate Property Preferences

            // Alternate-name use comes from cluster preferences, not from the property's own
            // preferences, which are only checked for null above.
            var preferencesResult = _getClusterPreferences.GetData();
            if (preferencesResult.IsFailure)
                return Task.FromResult<Result<bool, Error>>(preferencesResult.Error);

            #endregion

            #region Validate Command

            // CanHandle also confirms the form exists for this property, so the form loaded below
            // is expected to be found.
            var validationResult = CanHandle(command, preferencesResult.Value.UseAlternateNames);
            if (validationResult.IsFailure)
                return Task.FromResult<Result<bool, Error>>(validationResult.Error);

            #endregion

            #region Updating Form

            // Loaded through the writable repository together with its sections, since the
            // sections are changed on this model.
            var formModel = _formRepo.Find(new FromPKSpecificationWithSections(command.PropertyId, command.FormId))
                .FirstOrDefault();

            var updateFormResult = Result.Success<bool, Error>(true);

            // A null or empty section list leaves the existing sections untouched.
            if (command.FormSections != null && command.FormSections.Count() > 0)
            {
                var mustBeDeletedBeforeReplace =
                    command.FormSections.Where(s => s.State == EntityState.Deleted).ToList();

                // Only counts are compared. When the command marks as many sections deleted as the
                // form has, the whole set is replaced by the non-deleted ones in SectionNumber
                // order. Otherwise the full list, deleted entries included, goes to
                // UpdateSections. Example: 3 existing sections with 3 deleted and 2 added gives a
                // replace with 2; 3 existing with 1 deleted gives an update.
                if (formModel.FormSections.Count() == mustBeDeletedBeforeReplace.Count())
                {
                    var sectionsToSave = command.FormSections.Where(s => s.State != EntityState.Deleted)
                        .OrderBy(s => s.SectionNumber).ToList();
                    updateFormResult = formModel.ReplaceSections(sectionsToSave, preferencesResult.Value.UseAlternateNames);
                    if (updateFormResult.IsFailure)
                        return Task.FromResult<Result<bool, Error>>(updateFormResult.Error);
                }
                else
                {
                    updateFormResult = formModel.UpdateSections(command.FormSections,
                        preferencesResult.Value.UseAlternateNames);
                    if (updateFormResult.IsFailure)
                        return Task.FromResult<Result<bool, Error>>(updateFormResult.Error);
                }
            }

            // Checked after the section changes, so a command that leaves the form with no
            // sections is rejected before the names are touched.
            if (formModel.FormSections.Count == 0)
            {
                return Task.FromResult<Result<bool, Error>>(Form.FormMustHaveSections());
            }

            // Names are updated last, only after any section change succeeded.
            updateFormResult = formModel.UpateMainInfo(command.FormName, command.FormNameAlternate,
                preferencesResult.Value.UseAlternateNames);
            if (updateFormResult.IsFailure)
                return Task.FromResult<Result<bool, Error>>(updateFormResult.Error);


            #endregion

            return Task.FromResult<Result<bool, Error>>(true);
        }

        public Result<bool, Error> CanHandle(Command command, bool useAlternateNames)
        {
            #region Validate Form

            // Uses the read-only repository, separate from the writable one Handle uses for the
            // update.
            var formResult = _formReadRepo.Find(new FormPKSpecification(command.PropertyId, command.FormId))
                .TryFirst();
            if (formResult.HasNoValue)
                return Error.NotFound("Form", "Form", command.FormId);

            #endregion

            #region Validate Duplicate FormName and FormNameAlternate

            // Other forms of the same property; the form being updated is excluded so that keeping
            // its own name is not a clash.
            var forms = _formReadRepo.GetAll()
                .Where(f => f.PropertyId == command.PropertyId && f.FormId != command.FormId);

            // Case-insensitive through ToLower on both sides; stored names are compared as stored
            // and the command name trimmed. Example: "Intake" clashes with an existing "intake".
            var isExist = forms.Any(f => f.FormName.ToLower() == command.FormName.Trim().ToLower());
            if (isExist)
                return Error.ValueAlreadyExist("FormName", "FormName", command.FormName);

            // With alternate names on, the alternate name is required and must also be unique;
            // forms without one are skipped.
            if (useAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(command.FormNameAlternate))
                    return Error.ValueRequired("FormNameAlternate", "FormNameAlternate");

                isExist = forms.Any(f =>
                    f.FormNameAlternate != null &&
                    f.FormNameAlternate.ToLower() == command.FormNameAlternate.Trim().ToLower());
                if (isExist)
                    return Error.ValueAlreadyExist("FormNameAlternate", "FormNameAlternate",
                        command.FormNameAlternate);
            }

            #endregion

            #region Validate Duplicate Questions

            // Without a section list there are no questions to check.
            if (command.FormSections is null)
                return Result.Success<bool, Error>(true);

            // Ids from all sections, deduplicated, so that one query fetches each matching
            // question's id and appraisal method for this property.
            var questionIds = command.FormSections
                .SelectMany(s => s.Questions)
                .Select(q => q.QuestionId)
                .Distinct().ToList();

            var questions = _questionReadRepo.GetAll().Where(question => question.PropertyId == command.PropertyId &&
                                                                         questionIds.Contains(question.QuestionId))
                .Select(question => new { question.QuestionId, question.AppraisalMethodId }).ToList();

            foreach (var formSection in command.FormSections)
            {
                // Example: section ids 5, 7, 5 become 5, 7; if only 5 belongs to the property, the
                // valid list holds 5, counts 1 and 2 differ, and 7 is reported.
                var sectionQuestionIds = formSection.Questions.Select(q => q.QuestionId).Distinct().ToList();
                var validQuestionIds = questions.Where(q => sectionQuestionIds.Contains(q.QuestionId)).Select(q => q.QuestionId).ToList();

                // A count mismatch means some section question id is not a question of this
                // property; that id is reported as not found. A null id also causes a mismatch but
                // yields no error here, since null ids are skipped when looking for the missing id.
                if (validQuestionIds.Count() != sectionQuestionIds.Count())
                {
                    var MissedId = sectionQuestionIds.Where(qId => qId != null && !validQuestionIds.Contains(qId)).FirstOrDefault();
                    if (MissedId != null)
                        return Error.NotFound("QuestionId", "QuestionId", MissedId);
                }

                // Title used in the appraisal-method error: the alternate title when alternate
                // names are on and it is not blank, else the main title.
                var sectionTitle = (useAlternateNames && !string.IsNullOrWhiteSpace(formSection.SectionTitleAlternate))
                    ? formSection.SectionTitleAlternate
                    : formSection.SectionTitle;

                // A question whose stored appraisal method differs from the section's fails the
                // whole command; ids not found for the property match nothing here.
                var questionWithInvalidAppraisalMethod = formSection.Questions.Where(sectionQuestion => questions.Any(q =>
                        q.QuestionId == sectionQuestion.QuestionId && q.AppraisalMethodId != formSection.AppraisalMethodId))
                    .FirstOrDefault();
                if (questionWithInvalidAppraisalMethod != null)
                    return FormSectionQuestion.InvalidQuestionAppraisalMethod(sectionTitle);

                // A question marked Added must carry an id; otherwise the state is reported as
                // invalid.
                var newQuestionWithoutId = formSection.Questions.Where(sectionQuestion =>
                        sectionQuestion.QuestionId == null &&
                        sectionQuestion.State == EntityState.Added)
                    .FirstOrDefault();
                if (newQuestionWithoutId != null)
                    return Error.ValueInvalid("State", "State");
            }

            #endregion

            // Reached only when every section has passed all of the checks above.
            return Result.Success<bool, Error>(true);
        }
    }
}
