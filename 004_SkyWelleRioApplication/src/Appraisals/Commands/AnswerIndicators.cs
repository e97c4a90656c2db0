/*
 * Records scores and notes for a user's competency indicators in one section of an appraisal, for
 * a single competency and proficiency level. CanHandle checks the request alone, then the handler
 * loads the appraisal, requires the Assigned state, the assigned appraiser and a Competency
 * section, and updates existing indicator-answer rows in place. For each scored answer it looks up
 * the competency indicator and the property's competency rating scale, and stores the score only
 * if it equals one of that scale's scores. The first error stops the loop; once all answers
 * succeed it marks the section modified and recalculates the appraisal's overall score.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Domain.RatingScales.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;

namespace Sky.WelleRio.Application.Appraisals.Commands;

public static class AnswerIndicators
{
    /// <summary>
    /// CompetncyId and ProficiencyLevelId choose which indicator rows of the section the answers
    /// belong to, and all answers in one command share them.
    /// </summary>
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(Id propertyId, Id appraisalId, int sectionNumber, Id competncyId, Id proficiencyLevelId,
            Id userId, List<IndicatorAnswer> indicatorAnswers)
        {
            PropertyId = propertyId;
            AppraisalId = appraisalId;
            SectionNumber = sectionNumber;
            IndicatorAnswers = indicatorAnswers;
            UserId = userId;
            CompetncyId = competncyId;
            ProficiencyLevelId = proficiencyLevelId;
        }

        public Id PropertyId { get; set; }
        public Id AppraisalId { get; set; }
        public int SectionNumber { get; set; }
        public Id CompetncyId { get; set; }
        public Id ProficiencyLevelId { get; set; }
        public Id UserId { get; set; }
        public List<IndicatorAnswer> IndicatorAnswers { get; set; }

        public static Command Create(Id propertyId, Id appraisalId, int sectionNumber, Id competncyId,
            Id proficiencyLevelId, Id userId, List<IndicatorAnswer> indicatorAnswers)
        {
            return new Command(propertyId, appraisalId, sectionNumber, competncyId,
                proficiencyLevelId, userId, indicatorAnswers);
        }
    }

    /// <summary>
    /// Every path returns an already finished task through Task.FromResult, and no repository save
    /// is called here.
    /// </summary>
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<Appraisal> _appraisalRepo;
        private readonly IReadOnlyRepository<RatingScale> _ratingScaleRepo;
        private readonly IReadOnlyRepository<CompetencyIndicator> _competencyIndicatorRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;

        public Handler(IRepository<Appraisal> appraisalRepo, IReadOnlyRepository<RatingScale> ratingScaleRepo,
            IReadOnlyRepository<CompetencyIndicator> competencyIndicatorRepo, IReadOnlyRepository<Property> propertyReadRepo)
        {
            _appraisalRepo = appraisalRepo;
            _ratingScaleRepo = ratingScaleRepo;
            _competencyIndicatorRepo = competencyIndicatorRepo;
            _propertyReadRepo = propertyReadRepo;
        }

        /// <summary>
        /// Checks only the request itself, returning the first failure in this order: duplicate
        /// indicator ids, a section number above zero, then N/A answers that also carry a score.
        /// Unlike the essay command, it does not look up the property.
        /// </summary>
        private Result<bool, Error> CanHandle(Command command)
        {
            // For indicator ids 4, 5 and 4 the first group with more than one item has key 4,
            // reported as "4".
            var duplicateRegisteredElements = command.IndicatorAnswers
                .GroupBy(i => i.IndicatorId)
                .FirstOrDefault(g => g.Count() > 1);

            if (duplicateRegisteredElements is not null)
                return Error.ValueAlreadyExist("IndicatorId", "IndicatorId", duplicateRegisteredElements.Key.ToString());

            if (command.SectionNumber <= 0)
                return Error.IdInvalid("SectionNumber", command.SectionNumber);

            // A score of any value, zero included, counts as present; only a null score may go
            // with N/A.
            var indicatorWithNotApplicableHasScore =
                command.IndicatorAnswers.Where(x => x.IsNAAnswer && x.Score is not null).TryFirst();

            if (indicatorWithNotApplicableHasScore.HasValue)
                return AppraisalIndicatorAnswer.NotApplicableIndicator(
                    (int)Id.Of(indicatorWithNotApplicableHasScore.Value.IndicatorId));

            return true;
        }



        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request,
            CancellationToken cancellationToken)
        {
            var command = request.Command;
            var commandValidationResult = CanHandle(command);
            if (commandValidationResult.IsFailure) return Task.FromResult<Result<bool, Error>>(commandValidationResult.Error);

            // A missing appraisal and a missing section both give NotFound with the key
            // "propertyId-appraisalId-sectionNumber".
            var appraisal = _appraisalRepo.Find(new AppraisalPKSpecification(command.PropertyId, command.AppraisalId))
                .Where(x => x.AppraisalSections.Any(a => a.SectionNumber == command.SectionNumber))
                .TryFirst();

            if (appraisal.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(
                    Error.NotFound("AppraisalSection", "AppraisalSection", $"{command.PropertyId}-{command.AppraisalId}-{command.SectionNumber}"));

            // Only an appraisal in the Assigned state, and only its assigned appraiser, may score
            // indicators.
            if (appraisal.Value.StateId != AppraisalState.Assigned.StateId)
                return Task.FromResult<Result<bool, Error>>(Appraisal.AppraisalStateNotAssigned());

            if (appraisal.Value.AppraiserUserId != command.UserId)
                return Task.FromResult<Result<bool, Error>>(Appraisal.AppraisalAssignedToOtherUser());

            // The section exists here because the appraisal passed the section filter; it is
            // looked up once for its method and again below for the section itself.
            var appraisalMethod = appraisal.Value.AppraisalSections.Where(x => x.SectionNumber == command.SectionNumber)
                .FirstOrDefault()
                .AppraisalMethodId;

            // Only sections whose method is Competency accept indicator scores.
            if (appraisalMethod != AppraisalMethod.Competency)
                return Task.FromResult<Result<bool, Error>>(Appraisal.AppraisalMethodNotCompetency());

            var appraisalSection =
                appraisal.Value.AppraisalSections.FirstOrDefault(x => x.SectionNumber == command.SectionNumber);

            // A deferred query that is re-evaluated on each loop pass and limited to the command's
            // competency and proficiency level, so an indicator id belonging to another competency
            // is not found.
            var currentIndicatorAnswers = appraisalSection.AppraisalIndicatorAnswers
                .Where(x => x.CompetencyId == command.CompetncyId 
                && x.ProficiencyLevelId == command.ProficiencyLevelId);

            foreach (var indicatorAnswer in command.IndicatorAnswers)
            {
                var appraisalIndicatorAnswer =
                    currentIndicatorAnswers.Where(x => (int)x.IndicatorId == indicatorAnswer.IndicatorId).TryFirst();

                   // The key puts the proficiency level before the competency:
                   // "propertyId-appraisalId-sectionNumber-proficiencyLevelId-competencyId-indicatorId".
                   if (appraisalIndicatorAnswer.HasNoValue)
                    return Task.FromResult<Result<bool, Error>>(
                        Error.NotFound("AppraisalIndicator", "AppraisalIndicator",
                            $"{command.PropertyId}-{command.AppraisalId}-{command.SectionNumber}-{command.ProficiencyLevelId}-{command.CompetncyId}-{indicatorAnswer.IndicatorId}"));

                // N/A is taken only where the competency indicator accepts it.
                if (indicatorAnswer.IsNAAnswer && !_competencyIndicatorRepo
                        .Find(new CompetencyIndicatorByCompetencyProficiencyLevelSpecification(command.CompetncyId, command.ProficiencyLevelId))
                        .Any(x => (int)x.IndicatorId == indicatorAnswer.IndicatorId && x.AcceptNAAnswer))
                    return Task.FromResult<Result<bool, Error>>(
                        AppraisalIndicatorAnswer.CompetencyIndicatorDoesNotAcceptNotApplicableAnswer(appraisalIndicatorAnswer.Value.IndicatorNumber));

                // Notes are stored for both N/A and scored answers. The flag and notes are set
                // before the score is checked, so they stay set on this row even if the score is
                // then rejected.
                appraisalIndicatorAnswer.Value.SetNotApplicable(indicatorAnswer.IsNAAnswer);
                appraisalIndicatorAnswer.Value.SetNotes(indicatorAnswer.Notes);

                if (!indicatorAnswer.IsNAAnswer)
                {
                    // The indicator definitions are queried again for each scored answer; a row in
                    // the appraisal with no matching definition returns NotFound keyed
                    // "competencyId-proficiencyLevelId-indicatorId".
                    var competencyIndicator = _competencyIndicatorRepo
                        .Find(new CompetencyIndicatorByCompetencyProficiencyLevelSpecification(command.CompetncyId, command.ProficiencyLevelId))
                        .Where(x => (int)x.IndicatorId == indicatorAnswer.IndicatorId).ToList();

                    if (competencyIndicator.TryFirst().HasNoValue)
                        return Task.FromResult<Result<bool, Error>>(
                            Error.NotFound("CompetencyIndicator", "CompetencyIndicator",
                                $"{command.CompetncyId}-{command.ProficiencyLevelId}-{indicatorAnswer.IndicatorId}"));

                    // The allowed scores come from the property's competency rating scale, and
                    // the given score must equal one of them exactly.
                    var ratingScaleId = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(command.PropertyId))
                        .Select(x => x.PropertyPreferences.CompetencyRatingScaleId).FirstOrDefault();
                    // The scale is taken from the property's preferences and queried again for
                    // each scored answer; its scores are turned into nullable ints so they compare
                    // directly with the request's nullable Score.
                    var scores = _ratingScaleRepo.Find(new RatingScalePKSpecificationWithScores(command.PropertyId, ratingScaleId)).ToList()
                    .SelectMany(x => x.RatingScaleScores).Select(x => (int?)x.Score.Value).ToList();

                    // With a scale of 1 to 5, a score of 3 is accepted and 6 returns GradeScore
                    // NotFound for 6; a null score matches nothing and is reported as 0 through
                    // GetValueOrDefault.
                    if (scores.TryFirst(s => s == indicatorAnswer.Score).HasNoValue)
                        return Task.FromResult<Result<bool, Error>>(
                            Error.NotFound("GradeScore", "GradeScore", indicatorAnswer.Score.GetValueOrDefault()));

                    // The domain method receives both the scale id and the score, and any failure
                    // it returns ends the request with that error.
                    commandValidationResult = appraisalIndicatorAnswer.Value.Answer
                        (ratingScaleId, Score.Of(indicatorAnswer.Score.GetValueOrDefault()));

                    if (commandValidationResult.IsFailure)
                        return Task.FromResult<Result<bool, Error>>(commandValidationResult.Error);
                }
            }

            // Both run after the loop, so the overall score is recalculated once per request
            // rather than once per indicator.
            appraisalSection.SetLastModifiedOn();
            appraisal.Value.CalculateOverallScore();

            return Task.FromResult<Result<bool, Error>>(true);
        }
    }
}
