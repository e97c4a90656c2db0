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

/// <summary>
/// Query for a site's competency setup: category use, weighing method and competency rating scale.
/// </summary>
public class GetCompetencySetup
{
    /// <summary>
    /// Built only through Create, so the values are fixed once the query exists.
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

    public sealed class Data
    {
        public bool UseCompetencyCategory { get; set; }
        public int WeighingMethodId { get; set; }
        public string? WeighingMethodName { get; set; } = null!;
        /// <summary>
        /// Null when the site has no competency rating scale; its name is then expected to be null
        /// too.
        /// </summary>
        public int? CompetencyRatingScaleId { get; set; }
        public string? CompetencyRatingScaleName { get; set; }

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
    /// Reads through read-only repositories only; cluster preferences decide alternate-name use.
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
    }
}
