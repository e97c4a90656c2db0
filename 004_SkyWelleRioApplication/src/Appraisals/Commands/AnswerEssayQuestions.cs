/*
 * Records a user's essay answers for one section of an appraisal. A command built through Create
 * carries the property, appraisal, section number, acting user and the answers. The handler first
 * checks the command on its own in CanHandle, then loads the appraisal with its question answers
 * and checks its state, its appraiser and the section's method before changing anything. Each
 * submitted answer is matched by question id to an existing question-answer row of the section and
 * updated in place, with its length checked against the property's question limit. The handler
 * returns true or the first error met, and calls no save itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.Questions;
using Sky.WelleRio.Domain.Questions.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Question = Sky.WelleRio.Domain.Questions.Question;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;

namespace Sky.WelleRio.Application.Appraisals.Commands;

public static class AnswerEssayQuestions
{
    /// <summary>
    /// Request for a single section; the private constructor leaves Create as the only way to build
    /// it, though the properties keep public setters.
    /// </summary>
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(Id propertyId, Id appraisalId, Id userId,
            int sectionNumber, List<EssayQuestionAnswer> essayQuestionAnswers)
        {
            PropertyId = propertyId;
            AppraisalId = appraisalId;
            SectionNumber = sectionNumber;
            EssayQuestionAnswers = essayQuestionAnswers;
            UserId = userId;
        }

        public Id PropertyId { get; set; }
        public Id AppraisalId { get; set; }
        public int SectionNumber { get; set; }
        public Id UserId { get; set; }
        public List<EssayQuestionAnswer> EssayQuestionAnswers { get; set; }

        public static Command Create(Id propertyId, Id appraisalId, Id userId,
            int sectionNumber, List<EssayQuestionAnswer> essayQuestionAnswers)
        {
            return new Command(propertyId, appraisalId, userId, sectionNumber, essayQuestionAnswers);
        }
    }

    /// <summary>
    /// Every path returns an already finished task through Task.FromResult, so the command
    /// completes synchronously.
    /// </summary>
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<Appraisal> _appraisalRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<Question> _questionReadRepo;

        public Handler(IRepository<Appraisal> appraisalRepo,
            IReadOnlyRepository<Question> questionReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo)
        {
            _appraisalRepo = appraisalRepo;
            _propertyReadRepo = propertyReadRepo;
            _questionReadRepo = questionReadRepo;
        }


        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request,
            CancellationToken cancellationToken)
        {
            var command = request.Command;
            // Checks that need no appraisal data run first, so a missing property, a duplicate
            // question or a bad section number fails before the appraisal is loaded.
            var commandValidationResult = CanHandle(command);

            if (commandValidationResult.IsFailure)
                return Task.FromResult<Result<bool, Error>>(commandValidationResult.Error);

            // The specification loads the appraisal with its question answers, and the Where keeps
            // it only if it has a section with the requested number, so a wrong section number
            // gives the same NotFound as a missing appraisal, keyed
            // "propertyId-appraisalId-sectionNumber".
            var appraisal = _appraisalRepo.Find(new AppraisalPKSpecificationWithQuestionAnswers(
                    command.PropertyId, command.AppraisalId))
                .Where(x => x.AppraisalSections.Any(a => a.SectionNumber == command.SectionNumber))
                .TryFirst();

            if (appraisal.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(
                    Error.NotFound("AppraisalSection", "AppraisalSection", $"{command.PropertyId}-{command.AppraisalId}-{command.SectionNumber}"));

            // Answers are accepted only while the appraisal is in the Assigned state, and only
            // from the user it is assigned to.
            if (appraisal.Value.StateId != AppraisalState.Assigned.StateId)
                return Task.FromResult<Result<bool, Error>>(Appraisal.AppraisalStateNotAssigned());

            if (appraisal.Value.AppraiserUserId != command.UserId)
                return Task.FromResult<Result<bool, Error>>(Appraisal.AppraisalAssignedToOtherUser());

            // The section is known to exist here because the appraisal already passed the section
            // filter above.
            var essayAppraisalSection =
                appraisal.Value.AppraisalSections.Where(x => x.SectionNumber == command.SectionNumber).FirstOrDefault();

            if (essayAppraisalSection.AppraisalMethodId != AppraisalMethod.Essay)
                return Task.FromResult<Result<bool, Error>>(Appraisal.AppraisalMethodNotEssay());

            // These rows already exist on the section; answers only update them, and a submitted
            // question with no row is rejected in the loop.
            var essayAppraisalQuestionAnswerList = essayAppraisalSection.AppraisalQuestionAnswers.ToList();

            var questionIdList = essayAppraisalQuestionAnswerList.Select(x => x.QuestionId).ToList();

            // Limits come from the property's questions, narrowed to the ones this section holds,
            // so one list serves every answer in the loop.
            var propertyQuestionList = _questionReadRepo.Find(new QuestionByPropertySpecification(command.PropertyId))
                .Where(x => questionIdList.Contains(x.QuestionId)).ToList();

            foreach (var essayQuestion in command.EssayQuestionAnswers)
            {
                // The Id values are cast to int to compare them with the plain int question ids in
                // the request.
                var appraisalQuestionAnswer = essayAppraisalQuestionAnswerList.Where(x => (int)x.QuestionId == essayQuestion.QuestionId).TryFirst();

                if (appraisalQuestionAnswer.HasNoValue)
                    return Task.FromResult<Result<bool, Error>>(
                        Error.NotFound("AppraisalEssayQuestion", "AppraisalEssayQuestion",
                            $"{command.PropertyId}-{command.AppraisalId}-{command.SectionNumber}-{essayQuestion.QuestionId}"));

                // The N/A flag is set before any text check, so it stays set even if this answer's
                // text then fails, and an error partway through the loop leaves earlier answers
                // already changed on the loaded entities.
                appraisalQuestionAnswer.Value.SetNotApplicable(essayQuestion.IsNAAnswer);

                // An N/A answer stores no text here; CanHandle has already refused N/A answers
                // that carry non-blank text.
                if (!essayQuestion.IsNAAnswer)
                { 
                        if (essayQuestion.EssayAnswer is not null)
                    {
                        var maximumCharactersCount = propertyQuestionList
                            .Where(x => (int)x.QuestionId == essayQuestion.QuestionId).FirstOrDefault().AnswerMaximumCharactersCount;

                        // A null limit means no limit. The comparison is strict: with a limit of
                        // 500, a 500-character answer passes and a 501-character one returns the
                        // error.
                        if (maximumCharactersCount is not null &&
                            essayQuestion.EssayAnswer.Length > maximumCharactersCount.GetValueOrDefault())
                            return Task.FromResult<Result<bool, Error>>(
                                AppraisalQuestionAnswer.InvalidQuestionAnswerMaximumCharactersCount(
                                    Id.Of(essayQuestion.QuestionId), maximumCharactersCount.Value));
                    }

                    // A null answer text skips the length check and is passed on unchanged,
                    // leaving the domain method to accept or refuse it.
                    commandValidationResult = appraisalQuestionAnswer.Value.AnswerEssayQuestion(essayQuestion.EssayAnswer);

                    if (commandValidationResult.IsFailure)
                        return Task.FromResult<Result<bool, Error>>(commandValidationResult.Error);
                }
            }

            // Reached only when every answer succeeded, so the section is marked modified once per
            // request.
            essayAppraisalSection.SetLastModifiedOn();

            return Task.FromResult<Result<bool, Error>>(true);
        }


        /// <summary>
        /// Returns the first failure in this order: property existence, duplicate question ids,
        /// section number above zero, then N/A answers that also carry text.
        /// </summary>
        private Result<bool, Error> CanHandle(Command command)
        {
            if (_propertyReadRepo.Find(new PropertyPKSpecification(command.PropertyId)).TryFirst().HasNoValue)
                return Error.NotFound("Property", "Property", (int)command.PropertyId);

            // Grouping by question id exposes a repeated id; for answers to questions 7, 9 and 7
            // the error names "7".
            var duplicateRegisteredElements = command.EssayQuestionAnswers
                .GroupBy(i => i.QuestionId)
                .FirstOrDefault(g => g.Count() > 1);

            if (duplicateRegisteredElements != null)
                return Error.ValueAlreadyExist("QuestionId", "QuestionId", duplicateRegisteredElements.Key.ToString());

            if (command.SectionNumber <= 0)
                return Error.IdInvalid("SectionNumber", command.SectionNumber);

            // Blank or whitespace-only text with N/A is allowed, because IsNullOrWhiteSpace treats
            // it as no answer.
            var questionWithNotApplicableHasAnswer = command.EssayQuestionAnswers.Where(x => x.IsNAAnswer && !string.IsNullOrWhiteSpace(x.EssayAnswer)).TryFirst();

            if (questionWithNotApplicableHasAnswer.HasValue)
                return AppraisalQuestionAnswer.NotApplicableQuestion(Id.Of(questionWithNotApplicableHasAnswer.Value.QuestionId));

            return true;
        }
    }
}
