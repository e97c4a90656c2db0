/*
 * Updates the text, alternate text and maximum answer length of a property's question after
 * validating them. The handler first loads the question through the writable repository and
 * returns NotFound if it is absent. It then reads the cluster preferences, whose UseAlternateNames
 * setting drives both the validation and the update. CanHandel checks the essay length rule and
 * that the new texts are not used by another question of the same property. Only after every check
 * passes is UpdateQuestion called on the loaded entity and true returned.
 */
using CSharpFunctionalExtensions;

using MediatR;

using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Questions;
using Sky.WelleRio.Domain.Questions.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Questions.Commands;

public static class UpdateQuestion
{
    #region Command
    /// <summary>
    /// Holds the question key and the new values and is created only through Create. Whether the
    /// alternate text may be blank, or the maximum length null, depends on the preference and the
    /// appraisal method checked in CanHandel.
    /// </summary>
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        public string QuestionText { get; private set; } = null!;
        private Command(Id propertyId, Id questionId, string questionText, string questionTextAlternate, int? answerMaximumCharactersCount)
        {
            PropertyId = propertyId;
            QuestionId = questionId;
            QuestionText = questionText;
            QuestionTextAlternate = questionTextAlternate;
            AnswerMaximumCharactersCount = answerMaximumCharactersCount;
        }

        public Id PropertyId { get; private set; }
        public Id QuestionId { get;private set; }
        public string QuestionTextAlternate { get; private set; }
        public int? AnswerMaximumCharactersCount { get; private set; }

        public static Command Create(Id propertyId, Id questionId, string questionText, string questionTextAlternate, int? answerMaximumCharactersCount)
        {
            return new Command(propertyId, questionId, questionText, questionTextAlternate, answerMaximumCharactersCount);
        }
    }
    #endregion

    #region Handler
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<Question> _questionRepo;
        private readonly IReadOnlyRepository<Question> _questionReadRepo;
        private readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;
        /// <summary>
        /// Supplies cluster preferences; this handler reads only UseAlternateNames from them.
        /// </summary>
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IRepository<Question> questionRepo
            , IReadOnlyRepository<Question> questionReadRepo
            , IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo
            , GetClusterPreferences getClusterPreferences)
        {
            _questionRepo = questionRepo;
            _questionReadRepo = questionReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// Returns an already completed task with nothing awaited. The order matters: the question
        /// must be found before CanHandel, which needs its appraisal method. The preferences must
        /// also be read first, since they decide whether alternate text is required.
        /// </summary>
        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            var question = _questionRepo.Find(new QuestionPKSpecification(command.PropertyId, command.QuestionId))
                .TryFirst();
            if (question.HasNoValue)
                return Task.FromResult((Result<bool, Error>)Error.NotFound(nameof(Question), nameof(Question), $"{command.PropertyId} - {command.QuestionId}"));

            // A failure reading the preferences ends the command with that error before any
            // validation or change.
            var resultRecords = _getClusterPreferences.GetData();
            if (resultRecords.IsFailure)
                return Task.FromResult((Result<bool, Error>)resultRecords.Error);

            var resultValidation = CanHandel(command, question.Value, resultRecords.Value.UseAlternateNames);
            if (resultValidation.IsFailure)
                return Task.FromResult((Result<bool, Error>)resultValidation.Error);
            // Changes the loaded entity in place and passes the preference flag through to it; no
            // repository method is called after this within the handler.
            question.Value.UpdateQuestion(command.QuestionText, command.QuestionTextAlternate, command.AnswerMaximumCharactersCount, resultRecords.Value.UseAlternateNames);
            return Task.FromResult((Result<bool, Error>)true);
        }

        private Result<bool, Error> CanHandel(Command command, Question question, bool useAlternateNames)
        {
            // Essay questions need a positive maximum length: null, 0 or -5 all fail with
            // ValueRequired, while 500 passes. Questions with other appraisal methods skip this
            // check.
            if (question.AppraisalMethodId == AppraisalMethod.Essay && (command.AnswerMaximumCharactersCount is null || command.AnswerMaximumCharactersCount <= 0))
                return Error.ValueRequired(nameof(command.AnswerMaximumCharactersCount), nameof(command.AnswerMaximumCharactersCount));

            // Loaded once and reused by both duplicate checks below.
            var qustionsByProperty = _questionReadRepo.Find(new QuestionByPropertySpecification(command.PropertyId));
            // Excludes the question being updated, then compares the texts through ToLower. Only
            // the incoming text is trimmed, so an incoming "  Name " matches a stored "name".
            var isQuestionTextAlreadyExist = qustionsByProperty.Where(q => q.QuestionId != command.QuestionId).Any(q => q.QuestionText.ToLower() == command.QuestionText.Trim().ToLower());
            if (isQuestionTextAlreadyExist)
                return Error.ValueAlreadyExist(nameof(Question.QuestionText), nameof(Question.QuestionText), command.QuestionText);

            // Alternate text is required and checked for duplicates only when the cluster
            // preference turns alternate names on; otherwise any value passes.
            if (useAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(command.QuestionTextAlternate))
                    return Error.ValueRequired(nameof(Question.QuestionTextAlternate), nameof(Question.QuestionTextAlternate));

                // Applies the same duplicate rule as for the main text, skipping other questions
                // that have no alternate text.
                isQuestionTextAlreadyExist = qustionsByProperty.Where(q => q.QuestionId != command.QuestionId).Any(q => q.QuestionTextAlternate != null && q.QuestionTextAlternate.ToLower() == command.QuestionTextAlternate.Trim().ToLower());
                if (isQuestionTextAlreadyExist)
                    return Error.ValueAlreadyExist(nameof(Question.QuestionTextAlternate), nameof(Question.QuestionTextAlternate), command.QuestionTextAlternate);
            }

            return true;
        }
    }
    #endregion
}
