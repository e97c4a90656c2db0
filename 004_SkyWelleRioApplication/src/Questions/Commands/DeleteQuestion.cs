/*
 * Deletes a property's question, but only after checking that nothing still uses it. The handler
 * receives the command inside a CommandEnvelope and runs CanHandel first. Only when CanHandel
 * succeeds does it look the question up again through the writable repository and remove it.
 * CanHandel checks three things in turn: it fails with NotFound when no question matches the
 * property and question ids, then with InUse when a form of the property holds the question in a
 * section, then with InUse when an appraisal answer refers to it.
 */
using CSharpFunctionalExtensions;

using MediatR;

using Sky.WelleRio.Application.Forms;
using Sky.WelleRio.Application.Properties;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Forms.Specifications;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.Questions;
using Sky.WelleRio.Domain.Questions.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Questions.Commands;

public static class DeleteQuestion
{
    #region Command
    /// <summary>
    /// Carries the composite key of the question and a flag that chooses whether form names in an
    /// InUse error use their alternate name. It can only be built through Create, because the
    /// constructor is private.
    /// </summary>
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(Id propertyId, Id questionId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            QuestionId = questionId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id PropertyId { get; private set; }
        public Id QuestionId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }

        public static Command Create(Id propertyId, Id questionId, bool displayAlternateNames)
        {
            return new Command(propertyId, questionId, displayAlternateNames);
        }
    }
    #endregion

    #region Handler
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        /// <summary>
        /// Writable repository used only for the removal; the read-only repositories below serve
        /// the checks in CanHandel.
        /// </summary>
        private readonly IRepository<Question> _questionRepo;
        private readonly IReadOnlyRepository<Question> _questionReadRepo;
        private readonly IReadOnlyRepository<FormSectionQuestion> _formSectionQuestionReadRepo;
        private readonly IReadOnlyRepository<AppraisalQuestionAnswer> _appraisalQuestionAnswerReadRepo;
        private readonly IReadOnlyRepository<Form> _formReadRepo;

        public Handler(IRepository<Question> questionRepo
            , IReadOnlyRepository<Question> questionReadRepo
            , IReadOnlyRepository<FormSectionQuestion> formSectionQuestionReadRepo
            , IReadOnlyRepository<AppraisalQuestionAnswer> appraisalQuestionAnswerReadRepo
            , IReadOnlyRepository<Form> formReadRepo)
        {
            _questionRepo = questionRepo;
            _questionReadRepo = questionReadRepo;
            _formSectionQuestionReadRepo = formSectionQuestionReadRepo;
            _formReadRepo = formReadRepo;
            _appraisalQuestionAnswerReadRepo = appraisalQuestionAnswerReadRepo;
        }

        /// <summary>
        /// Returns an already completed task, so nothing is awaited. A validation failure is cast
        /// into the result and returned before any lookup or removal happens; on success the value
        /// is true.
        /// </summary>
        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;
            var resultValidation = CanHandel(command);
            if (resultValidation.IsFailure)
                return Task.FromResult((Result<bool, Error>)resultValidation.Error);

            // Uses the same primary-key specification as CanHandel, which has already returned
            // NotFound when no such question exists.
            var question = _questionRepo.Find(new QuestionPKSpecification(command.PropertyId, command.QuestionId)).FirstOrDefault();

            _questionRepo.Remove(question!);

            return Task.FromResult((Result<bool, Error>)true);
        }

        /// <summary>
        /// Each check returns at its first failure. A question that is both on a form and answered
        /// in an appraisal therefore reports only the form usage.
        /// </summary>
        private Result<bool, Error> CanHandel(Command command)
        {
            var question = _questionReadRepo.Find(new QuestionPKSpecification(command.PropertyId, command.QuestionId))
                .TryFirst();
            if (question.HasNoValue)
                return Error.NotFound(nameof(Question), nameof(Question), $"{command.PropertyId} - {command.QuestionId}");

            // Loads the property's forms with their sections and keeps those where any section
            // question has this question id. At most three are taken, so the error lists at most
            // three form names.
            var inFormQuestions = _formReadRepo.Find(new FormByPropertySpecificationWithSections(command.PropertyId))
                                                    .Where(x => x.FormSections.Any(a => a.FormSectionQuestions.Any(a => a.QuestionId == command.QuestionId)))
                                                    .Select(x => new { x.FormName, x.FormNameAlternate })
                                                    .Take(3)
                                                        .ToList();

            if(inFormQuestions.Count > 0)
            {
                // For each form, the alternate name is used only when DisplayAlternateNames is
                // true and the alternate is not blank. For example, with the flag true and a blank
                // alternate, FormName is shown.
                var formName = inFormQuestions.Select(x =>
                {
                    return command.DisplayAlternateNames && !string.IsNullOrWhiteSpace(x.FormNameAlternate) ? x.FormNameAlternate : x.FormName;
                }).ToList();
                return Error.InUse(nameof(Question), nameof(Question), question.Value.QuestionText, nameof(Form), formName.ToArray());
            }

            // Filters every appraisal answer by both property id and question id, and keeps at
            // most three appraisal ids, as strings, for the error message.
            var appraisals = _appraisalQuestionAnswerReadRepo.GetAll()
                                .Where(x => x.PropertyId == command.PropertyId && x.QuestionId == command.QuestionId)
                                .Select(x => x.AppraisalId.ToString())
                                .Take(3).ToList();

            if (appraisals.Count > 0)
                return Error.InUse(nameof(Question), nameof(Question), question.Value.QuestionText, "Appraisals", appraisals.ToArray());

            return true;
        }
    }
    #endregion
}
