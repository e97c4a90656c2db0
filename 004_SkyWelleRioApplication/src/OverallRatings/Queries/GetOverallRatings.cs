/*
 * Returns the overall rating bands of one property, ordered by ascending limit. The handler reads
 * the cluster preferences first and returns their error if that fails. It then confirms the
 * property exists and, if not, returns a not-found error carrying the property id. Only after that
 * check does ScoreOnly mode short-circuit with an empty list, so an unknown property is reported
 * as not found in every mode. Otherwise the property's ratings are mapped to name, alternate name,
 * limit and the hex code of their color.
 */
#region

using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.OverallRatings.Contracts;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Domain.RatingScales.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

#endregion

namespace Sky.WelleRio.Application.OverallRatings.Queries;

public class GetOverallRatings
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(Id propertyId, OverallRatingModes overallRatingMode)
        {
            PropertyId = propertyId;
            OverallRatingMode = overallRatingMode;
        }

        public bool DisplayAlternateNames { get; private set; }
        public Id PropertyId { get; private set; }
        public OverallRatingModes OverallRatingMode { get; private set; }

        public static Query Create(Id propertyId, OverallRatingModes overallRatingMode)
        {
            return new Query(propertyId, overallRatingMode);
        }
    }

    public sealed class Data
    {
        public string OverallRatingName { get; set; } = null!;
        public string? OverallRatingNameAlternate { get; set; }
        public int OverallRatingLimit { get; set; }
        public string? Color { get; set; } = null!;

        /// <summary>
        /// Copies each field one to one into the contract shape; the choice of whether to fill the
        /// alternate name is made earlier, in the handler.
        /// </summary>
        public OverallRatingDTO ToOverallRatingDTO()
        {
            return new OverallRatingDTO
                { OverallRatingName = OverallRatingName, OverallRatingNameAlternate = OverallRatingNameAlternate,
                OverallRatingLimit = OverallRatingLimit,Color=Color};
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>,
        Result<List<Data>, Error>>
    {
        private readonly GetClusterPreferences _getClusterPreferences;
        public IReadOnlyRepository<Property> _propertyReadRepo;
        public IReadOnlyRepository<OverallRating> _overallRatingReadRepo;

        public Handler(GetClusterPreferences getClusterPreferences, IReadOnlyRepository<Property> propertyReadRepo,IReadOnlyRepository<OverallRating> overallRatingReadRepo)
        {
            _getClusterPreferences = getClusterPreferences;
            _propertyReadRepo = propertyReadRepo;
            _overallRatingReadRepo = overallRatingReadRepo;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request,
            CancellationToken cancellationToken)
        {
            var query = request.Query;
            var isUseAlternateNamesResult = _getClusterPreferences.GetData();
            if (isUseAlternateNamesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(
                    isUseAlternateNamesResult.Error);
            // Only the cluster preference is read here to decide whether alternate names are
            // filled in.
            var isUseAlternateNames =
                isUseAlternateNamesResult.Value.UseAlternateNames;
            // The lookup serves as an existence check for the property before any ratings are
            // read.
            var propertyResult = _propertyReadRepo
                .Find(new PropertyPkWithPreferencesSpecification(query.PropertyId)).TryFirst();
            if (propertyResult.HasNoValue) 
                return Task.FromResult<Result<List<Data>, Error>>(
                    Error.NotFound(nameof(Property),nameof(Property), (int)query.PropertyId));
            // In ScoreOnly mode the result is a successful empty list rather than an error, and
            // the rating repository is not queried.
            if (query.OverallRatingMode == OverallRatingModes.ScoreOnly) 
                return Task.FromResult<Result<List<Data>, Error>>(new List<Data>());
            ISpecification<OverallRating> spec = new OverallRatingByPropertySpecification(query.PropertyId);
            var overAllRatings= _overallRatingReadRepo
                .Find(spec)
                .Select(OverallRating => new Data
                {
                    OverallRatingName = OverallRating.OverallRatingName,
                    OverallRatingNameAlternate = isUseAlternateNames ? OverallRating.OverallRatingNameAlternate : null,
                    OverallRatingLimit = OverallRating.OverallRatingLimit,
                    Color = OverallRating.Color.HexCode,
                }).OrderBy(o=>o.OverallRatingLimit)
                .ToList();
            return Task.FromResult<Result<List<Data>, Error>>(overAllRatings);
        }
    }
}
