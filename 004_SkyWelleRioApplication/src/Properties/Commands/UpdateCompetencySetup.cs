/*
 * Validates and applies a change to a property's competency setup: its weighing method, competency
 * rating scale and competency-category flag. Handle reads the current cluster preferences, then
 * CanHandle checks that the property is in that cluster and has preferences, that the weighing
 * method exists and that the rating scale belongs to the property. It also refuses to change the
 * scale or the weighing method while the property already has data that depends on them. On
 * success the property is loaded through the writable repository, its preferences are updated and
 * Update is called. Every failure comes back as an Error value, not as an exception.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.RatingScales;

namespace Sky.WelleRio.Application.Properties.Commands
{
    /// <summary>
    /// Pairs the request type with its MediatR handler, which receives it wrapped in a
    /// CommandEnvelope.
    /// </summary>
    public class UpdateCompetencySetup
    {
        /// <summary>
        /// Operation Command(Input)
        /// </summary>
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            /// <summary>
            /// construction
            /// </summary>
            private Command(
                Id propertyId,
                bool useCompetencyCategory,
                Id weighingMethodId,
                Id ratingScaleId,
                bool displayAlternateNames)
            {
                PropertyId = propertyId;
                UseCompetencyCategory = useCompetencyCategory;
                WeighingMethodId = weighingMethodId;
                RatingScaleId = ratingScaleId;
                DisplayAlternateNames = displayAlternateNames;
            }

            /// <summary>
            /// This flag is not written to the preferences; it only decides whether error messages
            /// name competencies by their alternate names, and even then only if the cluster
            /// preferences allow it.
            /// </summary>
            public bool DisplayAlternateNames { get; private set; }
            public Id PropertyId { get; private set; }
            public bool UseCompetencyCategory { get; private set; }
            public Id WeighingMethodId { get; private set; }
            public Id RatingScaleId { get; private set; }

            /// <summary>
            /// command factory
            /// </summary>
            public static Command Create(
                Id propertyId,
                bool useCompetencyCategory,
                Id weighingMethodId,
                Id ratingScaleId,
                bool displayAlternateNames
            )
            {
                // The constructor is private, so this factory is the only way to build a Command,
                // and it checks none of the values.
                return new Command(propertyId, useCompetencyCategory, weighingMethodId, ratingScaleId, displayAlternateNames);
            }
        }

        /// <summary>
        /// Command Handler for processing
        /// </summary>
        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            /// <summary>
            /// The writable repository is used only for the final load and Update; every validation
            /// read goes through the read-only repositories.
            /// </summary>
            private readonly IRepository<Property> _propertyRepo;
            private readonly IReadOnlyRepository<Property> _propertyReadRepo;
            private readonly IReadOnlyRepository<RatingScale> _ratingScaleReadRepo;
            private readonly IReadOnlyRepository<WeighingMethod> _weighingMethodReadRepo;
            private readonly IReadOnlyRepository<Competency> _competencyReadRepo;
            /// <summary>
            /// Supplies the current cluster, which limits which properties can be found, and the
            /// cluster-wide setting for alternate names.
            /// </summary>
            private readonly GetClusterPreferences _getClusterPreferences;
            private readonly IReadOnlyRepository<CompetencyProficiencyLevel> _competencyProficiencyLevelReadRepo;

            public Handler(IRepository<Property> propertyRepo,
                IReadOnlyRepository<Property> propertyReadRepo,
                IReadOnlyRepository<RatingScale> ratingScaleReadRepo,
                IReadOnlyRepository<WeighingMethod> weighingMethodReadRepo,
                GetClusterPreferences getClusterPreferences,
                IReadOnlyRepository<Competency> competencyReadRepo,
                IReadOnlyRepository<CompetencyProficiencyLevel> competencyProficiencyLevelReadRepo)
            {
                _propertyRepo = propertyRepo;
                _propertyReadRepo = propertyReadRepo;
                _ratingScaleReadRepo = ratingScaleReadRepo;
                _weighingMethodReadRepo = weighingMethodReadRepo;
                _getClusterPreferences = getClusterPreferences;
                _competencyReadRepo = competencyReadRepo;
                _competencyProficiencyLevelReadRepo = competencyProficiencyLevelReadRepo;
            }

            /// <summary>
            /// The work is synchronous, so each outcome is wrapped in a completed task rather than
            /// awaited.
            /// </summary>
            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request,
                CancellationToken cancellationToken)
            {
                Command command = request.Command;

                // If the cluster preferences cannot be read, their error is returned unchanged and
                // no property is looked at.
                Result<ClusterPreferences, Error> resultClusterPreferences = _getClusterPreferences.GetData();

                if (resultClusterPreferences.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(resultClusterPreferences.Error);

                // Validation must finish before anything is loaded for writing, so a rejected
                // request leaves the property untouched.
                Result<bool, Error> canHandleResult = CanHandle(command, resultClusterPreferences.Value);

                if (canHandleResult.IsFailure) return Task.FromResult<Result<bool, Error>>(canHandleResult.Error);

                // The property is found again with the same specification as in CanHandle, but
                // through the writable repository, so the entity that is changed is the one passed
                // to Update. The member access below relies on that earlier check.
                var result = _propertyRepo.Find(new PropertyPkWithPreferencesSpecification(command.PropertyId))
                    .FirstOrDefault();


                // DisplayAlternateNames is not passed here, so it never changes stored data.
                result.PropertyPreferences.UpdateCompetencySetup(command.WeighingMethodId, command.RatingScaleId,
                    command.UseCompetencyCategory);
                _propertyRepo.Update(result);

                return Task.FromResult<Result<bool, Error>>(true);
            }

            private Result<bool, Error> CanHandle(Command command, ClusterPreferences clusterPreferences)
            {
                // Filtering on ClusterId means a property in another cluster gets the same
                // NotFound error as one that does not exist.
                var propertyResult = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(command.PropertyId))
                    .Where(p => p.ClusterId == clusterPreferences.ClusterId)
                    .TryFirst();

                if (propertyResult.HasNoValue)
                    return Error.NotFound(nameof(Property), nameof(Property), command.PropertyId);

                var propertyPreferences = propertyResult.Value.PropertyPreferences;
                if (propertyPreferences == null)
                    return Error.NotFound(nameof(PropertyPreferences), nameof(PropertyPreferences),
                        command.PropertyId);


                // Weighing methods are not filtered by property, so any existing method ID passes
                // this check.
                var weighingMethodResult =
                    _weighingMethodReadRepo.GetAll().TryFirst(w => w.ID == command.WeighingMethodId);

                if (weighingMethodResult.HasNoValue) return Error.NotFound("WeighingMethodId", "WeighingMethodId");

                // The scale must match on both PropertyId and RatingScaleId, so a scale ID that
                // belongs to another property is reported as not found.
                var ratingScaleResult = _ratingScaleReadRepo.GetAll()
                    .Where(r => r.PropertyId == propertyPreferences.PropertyId &&
                                r.RatingScaleId == command.RatingScaleId)
                    .TryFirst();

                if (ratingScaleResult.HasNoValue)
                    return Error.NotFound("CompetencyRatingScaleId", "CompetencyRatingScaleId");

                // Take(3) caps the competency names in error messages at three, while Count > 0
                // still shows whether any competency exists. For example, with five competencies
                // the list holds three and the errors name only those three.
                var competenciesUsedList = _competencyReadRepo.GetAll().Where(c =>
                    c.PropertyId == propertyPreferences.PropertyId
                ).Take(3).ToList();

                // Alternate names are used only if both the request and the cluster allow them.
                var useAlternateNames = command.DisplayAlternateNames && clusterPreferences.UseAlternateNames;

                // Blocks a scale switch only when a scale is already set, the requested one
                // differs, and this property has proficiency levels, which are rated on the
                // current scale. Setting a scale for the first time, or resending the same one,
                // never reaches the check.
                if (propertyPreferences.CompetencyRatingScaleId != null
                        && propertyPreferences.CompetencyRatingScaleId != command.RatingScaleId
                        && isInUse(
                            propertyPreferences.PropertyId,
                            useAlternateNames,
                            competenciesUsedList,
                            ratingScaleResult.Value) is var isInUseResult
                        && isInUseResult.IsFailure)
                    return isInUseResult.Error;

                // Any change of weighing method is blocked once the property has at least one
                // competency. Sending the current method again passes this check.
                if (competenciesUsedList.Count > 0 && propertyPreferences.WeighingMethodId != command.WeighingMethodId)
                {
                    // Each competency falls back to CompetencyName when its alternate name is
                    // blank, even if alternate names are enabled.
                    var competencyNames = competenciesUsedList
                        .Select(x => useAlternateNames && !string.IsNullOrWhiteSpace(x.CompetencyNameAlternate)
                            ? x.CompetencyNameAlternate
                            : x.CompetencyName)
                        .ToList();
                    return Error.InUse("WeighingMethod", "WeighingMethod", "Competencies", competencyNames.ToArray());
                }

                // Reached only when every check has passed. Only the scale check and this
                // weighing-method check can block a property that is already in use.
                return true;
            }

            /// <summary>
            /// Returns success when the property has no proficiency level (all of them are rated on
            /// its competency rating scale); otherwise an in-use error naming up to three
            /// competencies. The passed scale is not read here.
            /// </summary>
            private Result<bool, Error> isInUse(
                Id propertyId,
                bool useAlternateNames,
                List<Competency> competenciesUsedList,
                RatingScale ratingScaleResult)
            {
                // The check covers the whole property: one proficiency level on any competency is
                // enough to block the switch. If the property has no competencies, the error lists
                // no names.
                var isInUse = _competencyProficiencyLevelReadRepo.GetAll().Any(c =>
                    c.PropertyId == propertyId);

                if (!isInUse)
                    return true;

                // Names are chosen by the same alternate-name rule as in the weighing-method
                // error, so both messages are worded alike.
                var competencyNames = competenciesUsedList
                    .Select(x => useAlternateNames && !string.IsNullOrWhiteSpace(x.CompetencyNameAlternate)
                        ? x.CompetencyNameAlternate
                        : x.CompetencyName)
                    .ToList();
                return Error.InUse("RatingScale", "RatingScale", "Competencies", competencyNames.ToArray());
            }
        }
    }
}
