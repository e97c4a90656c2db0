/*
 * Validates and creates a question for a property through a MediatR handler that receives the
 * command inside an envelope. Handle first loads cluster preferences, whose UseAlternateNames flag
 * drives both validation and creation. CanHandel then checks the command against the property's
 * existing questions. Next a per-property id is drawn, the Question factory builds the entity, and
 * the entity is added to the repository. Each failure stops the flow and is returned as an Error
 * result; on success the new question id is returned.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Questions;
using Sky.WelleRio.Domain.Questions.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Questions.Commands;

public static partial class AddQuestion
{
    /// <summary>
    /// Setters are private and the constructor is private, so instances come only from Create and
    /// keep the values given at construction.
    /// </summary>
    public sealed class Command : ICommand<Result<int, Error>>
    {
        private Command(Id propertyId,Id appraisalMethodId, string questionText,string questionTextAlternate, int? answerMaximumCharactersCount)
        {
            PropertyId = propertyId;
            AppraisalMethodId = appraisalMethodId;
            QuestionText = questionText;
            QuestionTextAlternate = questionTextAlternate;
            AnswerMaximumCharactersCount = answerMaximumCharactersCount;
        }

        public Id PropertyId { get; private set; }
        public string QuestionText { get; private set; } = null!;
        public string? QuestionTextAlternate { get; private set; }
        public Id AppraisalMethodId { get; private set; }
        public int? AnswerMaximumCharactersCount { get; private set; }

        public static Command Create(Id propertyId,Id appraisalMethodId, string questionText, string questionTextAlternate, int? answerMaximumCharactersCount)
            => new Command(propertyId, appraisalMethodId, questionText, questionTextAlternate, answerMaximumCharactersCount);
    }

    public sealed partial class Handler : IRequestHandler<CommandEnvelope<Command, Result<int, Error>>, Result<int, Error>>
    {
        /// <summary>
        /// Write repository used both to draw the next id and to add the new question, while
        /// validation reads go through _questionReadRepo.
        /// </summary>
        private readonly IRepository<Question> _questionRepo;
        private readonly IReadOnlyRepository<Question> _questionReadRepo;

        private readonly IReadOnlyRepository<Property> _propertyReadRepo;

        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(
            IRepository<Question> questionRepo,
            IReadOnlyRepository<Question> questionReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _questionRepo = questionRepo;
            _questionReadRepo = questionReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// Runs synchronously and wraps every outcome in a completed task; the cancellation token
        /// is not consulted.
        /// </summary>
        public Task<Result<int, Error>> Handle(CommandEnvelope<Command, Result<int, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // The cluster preference decides whether an alternate text is required and stored.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult((Result<int, Error>)clusterPreferences.Error);

            // Validation runs before the id lookup, so a rejected command never reaches GetNextId
            // or the factory.
            var resultValidation = CanHandel(command, clusterPreferences.Value.UseAlternateNames);
            if (resultValidation.IsFailure)
                return Task.FromResult((Result<int, Error>)resultValidation.Error);

            // Question ids are numbered within the property.
            var questionId = _questionRepo.GetNextId(q => q.QuestionId, q => q.PropertyId == command.PropertyId);
            // The factory gets the same UseAlternateNames flag as validation and may still reject
            // the values; that error is passed back unchanged.
            var question = Question.Factory.Create(command.PropertyId, questionId, command.QuestionText, command.AppraisalMethodId,
                command.QuestionTextAlternate, command.AnswerMaximumCharactersCount, clusterPreferences.Value.UseAlternateNames);
            if (question.IsFailure)
                return Task.FromResult((Result<int, Error>)question.Error);

            _questionRepo.Add(question.Value);
            // The returned number is the id drawn above, not a value read back from the added
            // entity.
            return Task.FromResult((Result<int, Error>)questionId.Value);
        }

        /// <summary>
        /// Returns true or the first rule that fails, in this order: an essay needs a maximum
        /// character count, the method must be Essay, the text must be non-blank, the text must be
        /// unique within the property, and then, with alternate names on, the alternate text must
        /// be non-blank and unique.
        /// </summary>
        private Result<bool, Error> CanHandel(Command command,bool useAlternateNames)
        {
            if (command.AppraisalMethodId == AppraisalMethod.Essay && command.AnswerMaximumCharactersCount == null)
                return Error.ValueRequired(nameof(command.AnswerMaximumCharactersCount), nameof(command.AnswerMaximumCharactersCount));

            // Loaded before the method check but read only by the duplicate checks further down.
            var questions = _questionReadRepo
                .Find(new QuestionByPropertySpecification(command.PropertyId));

            // Any appraisal method other than Essay is rejected here, so only essay questions get
            // past this point.
            if (command.AppraisalMethodId != AppraisalMethod.Essay)
                return Error.ValueInvalid(nameof(command.AppraisalMethodId), nameof(command.AppraisalMethodId));

            if (String.IsNullOrWhiteSpace(command.QuestionText))
                return Error.ValueRequired(nameof(command.QuestionText), nameof(command.QuestionText));

            // Both sides are lowercased but only the incoming text is trimmed; for example command
            // text " Age " becomes "age" and matches a stored "age".
            var isQuestionTextExist = questions.Any(q => q.QuestionText.ToLower() == command.QuestionText.Trim().ToLower());

            if (isQuestionTextExist)
                return Error.ValueAlreadyExist(nameof(command.QuestionText), nameof(command.QuestionText), command.QuestionText);

            // When the preference is off, the alternate text is neither required nor checked for
            // duplicates.
            if (useAlternateNames)
            {
                if (String.IsNullOrWhiteSpace(command.QuestionTextAlternate))
                    return Error.ValueRequired(nameof(command.QuestionTextAlternate), nameof(command.QuestionTextAlternate));

                // Stored questions without alternate text are skipped, and the command's alternate
                // is already known to be non-blank from the check above.
                isQuestionTextExist = questions.Any(q => q.QuestionTextAlternate != null && q.QuestionTextAlternate.ToLower() == command.QuestionTextAlternate.Trim().ToLower());

                if (isQuestionTextExist)
                    return Error.ValueAlreadyExist(nameof(command.QuestionTextAlternate), nameof(command.QuestionTextAlternate), command.QuestionTextAlternate);
            }


            return true;
        }
    }
}
