/*
 * Updates the name, alternate name and scores of a Likert rating scale that belongs to a property.
 * The immutable Command carries the request. The Handler first reads the cluster preferences to
 * learn whether alternate names are in use, because the CanHandle checks depend on that flag.
 * CanHandle then checks the property, the scale, name uniqueness and score changes. Only after all
 * checks pass is the scale loaded, with its scores, through the writable repository and changed by
 * its own UpdateLikertRatingScale method. Each outcome is a Result wrapped in an already-completed
 * Task: the first Error hit is returned, and success returns true.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Clusters;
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.RatingScales.Commands
{
    public class UpdateLikertRatingScale
    {
        /// <summary>
        /// Values are set only once, through Create, because the constructor is private and every
        /// setter is private.
        /// </summary>
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            private Command(Id propertyId, Id ratingScaleId, string ratingScaleName, int numberOfScores, List<RatingScaleScoreInfo> ratingScaleScores,
                string ratingScaleNameAlternate, bool displayAlternateNames)
            {
                PropertyId = propertyId;
                RatingScaleId = ratingScaleId;
                RatingScaleName = ratingScaleName;
                // Nothing in this file checks NumberOfScores against RatingScaleScores.Count; both
                // values are passed unchanged to the domain update.
                NumberOfScores = numberOfScores;
                RatingScaleScores = ratingScaleScores;
                DisplayAlternateNames = displayAlternateNames;
                RatingScaleNameAlternate = ratingScaleNameAlternate;
            }
            public Id PropertyId { get; private set; }
            public Id RatingScaleId { get; private set; }
            public string RatingScaleName { get; private set; }
            public string RatingScaleNameAlternate { get; private set; }
            public int NumberOfScores { get; private set; }
            public List<RatingScaleScoreInfo> RatingScaleScores { get; private set; }
            public bool DisplayAlternateNames { get; private set; }
            public static Command Create(Id propertyId, Id ratingScaleId, string ratingScaleName, int numberOfScores, List<RatingScaleScoreInfo> ratingScaleScores,
                string ratingScaleNameAlternate, bool displayAlternateNames)
            {
                return new Command(propertyId, ratingScaleId, ratingScaleName, numberOfScores, ratingScaleScores, ratingScaleNameAlternate, displayAlternateNames);
            }
        }

        /// <summary>
        /// MediatR delivers the Command inside a CommandEnvelope, and the response type is the same
        /// Result&lt;bool, Error&gt; the command declares.
        /// </summary>
        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            /// <summary>
            /// The writable repository is used only to load the scale that gets updated; the
            /// read-only repositories serve the validation in CanHandle.
            /// </summary>
            private IRepository<RatingScale> _ratingScaleRepo;
            private IReadOnlyRepository<RatingScale> _ratingScaleReadRepo;
            private IReadOnlyRepository<Property> _propertyReadRepo;
            private IReadOnlyRepository<CompetencyProficiencyLevel> _competencyProficiencyLevelReadRepo;
            private IReadOnlyRepository<Competency> _competencyReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IRepository<RatingScale> ratingScaleRepo, IReadOnlyRepository<RatingScale> ratingScaleReadRepo
                , IReadOnlyRepository<Property> propertyReadRepo, IReadOnlyRepository<Competency> competencyReadRepo
                , IReadOnlyRepository<CompetencyProficiencyLevel> competencyProficiencyLevelReadRepo, GetClusterPreferences getClusterPreferences)
            {
                _ratingScaleRepo = ratingScaleRepo;
                _propertyReadRepo = propertyReadRepo;
                _ratingScaleReadRepo = ratingScaleReadRepo;
                _competencyProficiencyLevelReadRepo = competencyProficiencyLevelReadRepo;
                _competencyReadRepo = competencyReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            /// <summary>
            /// The work runs synchronously and cancellationToken is not consulted, so each exit
            /// wraps its Result with Task.FromResult.
            /// </summary>
            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;

                // get UseAlternateNames from cluster preferences
                Result<ClusterPreferences, Error> clusterPreferencesResult = _getClusterPreferences.GetData();
                if (clusterPreferencesResult.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(clusterPreferencesResult.Error);
                // This cluster-wide flag, not the command's DisplayAlternateNames, decides whether
                // the alternate name is required and must be unique.
                var isUseAlternateNames = clusterPreferencesResult.Value.UseAlternateNames;


                //business rule validations
                var handleResult = CanHandle(command, isUseAlternateNames);
                if (handleResult.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(handleResult.Error);

                // The scale is loaded again with its scores through the writable repository,
                // separately from the read-only copy CanHandle used; CanHandle has already
                // confirmed it exists.
                var ratingScale = _ratingScaleRepo.Find(new RatingScalePKSpecificationWithScores(command.PropertyId, command.RatingScaleId)).FirstOrDefault();
                var updateResult = ratingScale.UpdateLikertRatingScale(command.RatingScaleName, command.NumberOfScores,
                    command.RatingScaleScores, command.RatingScaleNameAlternate, isUseAlternateNames);
                if (updateResult.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(updateResult.Error);

                return Task.FromResult<Result<bool, Error>>(true);
            }

            /// <summary>
            /// Runs the checks in a fixed order and returns the first failure: missing property,
            /// missing scale, duplicate name, missing or duplicate alternate name, then scores
            /// changed while in use.
            /// </summary>
            private Result<bool, Error> CanHandle(Command command, bool isUseAlternateNames)
            {
                // check the propertyId has a value, and is in database,
                var property = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(command.PropertyId)).TryFirst();
                // Error.NotFound reports the missing property by its id cast to int.
                if (property.HasNoValue)
                    return Error.NotFound("property", "property", (int)command.PropertyId);

                /// rule check RatingScaleName is unique
                var isRatingScaleNameUsedResult = _ratingScaleReadRepo.GetAll().Where(r =>
                    r.PropertyId == command.PropertyId && r.RatingScaleId != command.RatingScaleId);
                // The query assigned just above lists the property's other scales and is deferred,
                // so it is evaluated separately by each Any call below.
                var ratingScaleResult = _ratingScaleReadRepo
                    .Find(new RatingScalePKSpecificationWithScores(command.PropertyId, command.RatingScaleId))
                    .TryFirst();
                if (ratingScaleResult.HasNoValue)
                    return Error.NotFound(nameof(RatingScale), nameof(RatingScale), $"{command.PropertyId} - {command.RatingScaleId}");


                // The comparison ignores case and trims the new name: " Agree Scale " becomes
                // "agree scale" and clashes with a stored "Agree scale". The scale being updated
                // is excluded, so keeping its own name passes.
                if (isRatingScaleNameUsedResult.Any(p => p.RatingScaleName.ToLower() == command.RatingScaleName.Trim().ToLower()))
                    return Error.ValueAlreadyExist(nameof(command.RatingScaleName), nameof(command.RatingScaleName), command.RatingScaleName);

                // if properties use Alternate Names, the new RatingScaleNameAlternate value has to be unqiue agaist the cluster
                if (isUseAlternateNames)
                {
                    if (string.IsNullOrWhiteSpace(command.RatingScaleNameAlternate))
                        return Error.ValueRequired(nameof(command.RatingScaleNameAlternate), nameof(command.RatingScaleNameAlternate));
                    // Scales with no alternate name are skipped by the null test, so several of
                    // them never clash with each other.
                    if (isRatingScaleNameUsedResult.Any(p => p.RatingScaleNameAlternate != null && p.RatingScaleNameAlternate.ToLower() == command.RatingScaleNameAlternate.Trim().ToLower()))
                        return Error.ValueAlreadyExist(nameof(command.RatingScaleNameAlternate), nameof(command.RatingScaleNameAlternate), command.RatingScaleNameAlternate);
                }



                // Both lists are sorted before comparison, so only the set of score values
                // matters, not their order. For example, current 1,2,3,4,5 against new 5,4,3,2,1
                // counts as unchanged, while new 1,2,3,4 counts as changed.
                var currentScoresList = ratingScaleResult.Value.RatingScaleScores.Select(s => s.Score.Value).OrderBy(x => x).ToList();
                var newScoresList = command.RatingScaleScores.Select(rs => rs.Score.Value).OrderBy(x => x).ToList();


                // Scores can't be changed while competency proficiency levels are rated on the
                // scale, which is the one set in the property's preferences.
                var competencyRatingScaleId = property.Value.PropertyPreferences?.CompetencyRatingScaleId;
                // The predicate compares the preferences' competency rating scale id with the
                // command's scale id, not anything stored on each level. If this scale is the
                // preferred one, any proficiency level of the property matches; otherwise none
                // does.
                var ratingScaleCompetencyUsed = _competencyProficiencyLevelReadRepo.GetAll().Where(c =>
                    c.PropertyId == command.PropertyId &&
                    competencyRatingScaleId == command.RatingScaleId)
                    .Select(c => c.CompetencyId).TryFirst();

                // The check only fails when the scale is in use and its score values differ;
                // renaming an in-use scale with identical scores passes.
                if (ratingScaleCompetencyUsed.HasValue && !currentScoresList.SequenceEqual(newScoresList))
                {
                    // The name shown in the error follows the command's DisplayAlternateNames. The
                    // stored alternate name is used only when it is non-blank, otherwise the
                    // primary name.
                    var ratingScaleName = (command.DisplayAlternateNames && !string.IsNullOrWhiteSpace(ratingScaleResult.Value.RatingScaleNameAlternate))
                        ? ratingScaleResult.Value.RatingScaleNameAlternate : ratingScaleResult.Value.RatingScaleName;

                    // This looks up the competency of the first matching proficiency level, so the
                    // error names it to show where the scale is used.
                    var competency = _competencyReadRepo.GetAll().Where(c =>
                        c.PropertyId == command.PropertyId &&
                        c.CompetencyId == ratingScaleCompetencyUsed.Value).TryFirst();

                    var competencyName = competency != null ? (command.DisplayAlternateNames && !string.IsNullOrWhiteSpace(competency.Value.CompetencyNameAlternate))
                    ? competency.Value.CompetencyNameAlternate : competency.Value.CompetencyName : "";

                    // InUse reports the scale's display name and the competency name as the single
                    // item of the array.
                    return Error.InUse(nameof(RatingScale), nameof(RatingScale.RatingScaleName), ratingScaleName, "CompetencyProficiencyLevels",
                    new List<string> { competencyName }.ToArray());
                }



                // Reaching here means every check passed, and Handle goes on to load and update
                // the scale.
                return true;
            }
        }
    }
}
