/*
 * Answers a MediatR query for one property's competency setup. The handler reads the cluster
 * preferences first, because they decide alternate naming and which cluster the property must
 * belong to. It then requires the property and its preferences row, failing with NotFound if
 * either is missing. After that it resolves the weighing method and an optional competency rating
 * scale from their repositories. The resulting Data converts to CompetencySetupDTO, and everything
 * runs synchronously inside already-completed tasks.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Properties.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.RatingScales;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Properties.Queries;

public class GetCompetencySetup
{
    /// <summary>
    /// An immutable request that can only be built through Create, because the constructor is
    /// private; PropertyId scopes the property, preferences and rating scale lookups.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        public Id PropertyId { get; private set; } = null!;
        public bool DisplayAlternateNames { get; private set; } = false;
        private Query(Id propertyId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
        }
        public static Query Create(Id propertyId, bool displayAlternateNames)
        {
            return new Query(propertyId, displayAlternateNames);
        }
    }

    /// <summary>
    /// Handler output that mirrors CompetencySetupDTO; CompetencyRatingScaleId and
    /// CompetencyRatingScaleName are either both set or both null.
    /// </summary>
    public sealed class Data
    {
        public bool UseCompetencyCategory { get; set; }
        public int WeighingMethodId { get; set; }
        public string? WeighingMethodName { get; set; } = null!;
        public int? CompetencyRatingScaleId { get; set; }
        public string? CompetencyRatingScaleName { get; set; }

        /// <summary>
        /// Copies each field one to one into the outgoing DTO.
        /// </summary>
        public CompetencySetupDTO ToCompetencySetupDTO()
        {
            return new CompetencySetupDTO
            {
                UseCompetencyCategory = UseCompetencyCategory,
                WeighingMethodId = WeighingMethodId,
                WeighingMethodName = WeighingMethodName,
                CompetencyRatingScaleId = CompetencyRatingScaleId,
                CompetencyRatingScaleName = CompetencyRatingScaleName
            };
        }
    }

    /// <summary>
    /// Handles the enveloped Query using read-only repositories for properties, preferences,
    /// weighing methods and rating scales.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private readonly GetClusterPreferences _getClusterPreferences;
        public IReadOnlyRepository<Property> _propertyReadRepo;
        public IReadOnlyRepository<PropertyPreferences> _propertyPreferencesReadRepo;
        public IReadOnlyRepository<WeighingMethod> _weighingMethodReadRepo;
        public IReadOnlyRepository<RatingScale> _ratingScaleReadRepo;

        public Handler(
            GetClusterPreferences getClusterPreferences,
            IReadOnlyRepository<Property> propertyReadRepo,
            IReadOnlyRepository<PropertyPreferences> propertyPreferencesReadRepo,
            IReadOnlyRepository<WeighingMethod> weighingMethodReadRepo,
            IReadOnlyRepository<RatingScale> ratingScaleReadRepo)
        {
            _getClusterPreferences = getClusterPreferences;
            _propertyReadRepo = propertyReadRepo;
            _propertyPreferencesReadRepo = propertyPreferencesReadRepo;
            _weighingMethodReadRepo = weighingMethodReadRepo;
            _ratingScaleReadRepo = ratingScaleReadRepo;
        }

        /// <summary>
        /// Follows the same order as the appraisal setup query: a cluster failure is returned
        /// first, then a missing property, then missing preferences, each as its own failure.
        /// </summary>
        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // Any error from GetClusterPreferences is returned unchanged, before any repository is
            // read.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult(Result.Failure<Data, Error>(clusterPreferences.Error));

            // Alternate names are used only when the caller asks for them and the cluster enables
            // them; a blank alternate falls back to the primary name.
            var useAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // A property of another cluster is reported as not found, the same as an unknown id.
            var property = _propertyReadRepo.GetAll()
                .Where(p => p.PropertyId == query.PropertyId && p.ClusterId == clusterPreferences.Value.ClusterId)
                .TryFirst();
            if (property.HasNoValue)
                return Task.FromResult(Result.Failure<Data, Error>(Error.NotFound("Property", "Property", (int)query.PropertyId)));

            // Matched by property id only, because the property's cluster was checked just above;
            // TryFirst takes the first row if several match.
            var preferences = _propertyPreferencesReadRepo.GetAll().Where(p => p.PropertyId == query.PropertyId).TryFirst();
            if (preferences.HasNoValue)
                return Task.FromResult(Result.Failure<Data, Error>(Error.NotFound("PropertyPreferences", "PropertyPreferences", (int)query.PropertyId)));

            // The weighing method id is always reported. Its name comes from a method found among
            // all methods loaded into memory, and it is null when no ID matches.
            var weighingMethodId = (int)preferences.Value.WeighingMethodId;
            var weighingMethod = _weighingMethodReadRepo.GetAll().ToList().FirstOrDefault(w => (int)w.ID == weighingMethodId);

            // The scale is looked up within the same property; a site without one keeps both scale
            // fields null.
            RatingScale? ratingScale = null;
            // The scale must match both the id and this property, so a scale id that belongs to
            // another property is treated as if it were missing.
            if (preferences.Value.CompetencyRatingScaleId != null)
                ratingScale = _ratingScaleReadRepo.GetAll()
                    .Where(r => r.PropertyId == query.PropertyId && r.RatingScaleId == preferences.Value.CompetencyRatingScaleId)
                    .FirstOrDefault();

            // Example: with useAlternateNames true and WeighingMethod.NameAlternate "", the name
            // falls back to Name. With a whitespace-only RatingScaleNameAlternate, the scale name
            // falls back to RatingScaleName. UseCompetencyCategory is copied straight from
            // preferences.
            var data = new Data
            {
                UseCompetencyCategory = preferences.Value.UseCompetencyCategory,
                WeighingMethodId = weighingMethodId,
                WeighingMethodName = weighingMethod == null ? null : useAlternateNames && !string.IsNullOrWhiteSpace(weighingMethod.NameAlternate) ? weighingMethod.NameAlternate : weighingMethod.Name,
                CompetencyRatingScaleId = ratingScale == null ? null : (int)ratingScale.RatingScaleId,
                CompetencyRatingScaleName = ratingScale == null ? null : useAlternateNames && !string.IsNullOrWhiteSpace(ratingScale.RatingScaleNameAlternate) ? ratingScale.RatingScaleNameAlternate : ratingScale.RatingScaleName
            };

            // Success here means both the property and its preferences exist; an unresolved method
            // or scale only leaves its name fields null.
            return Task.FromResult(Result.Success<Data, Error>(data));
        }
    }
}
