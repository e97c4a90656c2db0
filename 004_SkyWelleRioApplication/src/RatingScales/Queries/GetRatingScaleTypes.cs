/*
 * Returns every rating scale type as an id and a display name, sorted by that name. The handler
 * reads cluster preferences first and stops with their error if that read fails. Otherwise it
 * picks either the alternate name or the primary name for each type and orders the list on the
 * chosen value. No property filter is applied, so every caller gets the same set of types.
 */
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using MediatR;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using CSharpFunctionalExtensions;
using MaybeType = CSharpFunctionalExtensions.Maybe;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Application.RatingScales.Contracts;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Application.Clusters.Queries.Common;

namespace Sky.WelleRio.Application.RatingScales.Queries;
public static class GetRatingScaleTypes
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(
           bool displayAlternateNames
           )
        {
            DisplayAlternateNames = displayAlternateNames;
        }

        /// <summary>
        /// Only settable through Create; the private setter keeps it fixed afterwards.
        /// </summary>
        public bool DisplayAlternateNames { get; private set; }

        public static Query Create(
            bool displayAlternateNames
            )
            => new Query(
                displayAlternateNames
                );

    }

    public sealed class Data
    {
        public RatingScaleTypeDTO ToRatingScaleTypeDTO()
            => new()
            {
                RatingScaleTypeId = RatingScaleTypeId,
                RatingScaleTypeName = RatingScaleTypeName,
            };
        public Id RatingScaleTypeId { get; set; } = default!;
        public string RatingScaleTypeName { get; set; } = default!;
    }
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<RatingScaleType> _ratingScaleTypeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences; 

        public Handler(IReadOnlyRepository<RatingScaleType> ratingScaleTypeReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _ratingScaleTypeReadRepo = ratingScaleTypeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferences = _getClusterPreferences.GetData();

            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);
            // The alternate name needs both the request flag and the cluster's UseAlternateNames;
            // if either is off, Name is used.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // A type with a blank or whitespace NameAlternate keeps its Name even when alternates
            // are on, so one list may mix both kinds of name. Ordering runs after this choice, so
            // types are sorted by the name actually shown.
            var result = _ratingScaleTypeReadRepo.GetAll().Select(ratingScaleType => new Data
            {
                RatingScaleTypeId = ratingScaleType.ID,
                RatingScaleTypeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(ratingScaleType.NameAlternate)
                    ? ratingScaleType.NameAlternate
                    : ratingScaleType.Name
            })
            .OrderBy(x => x.RatingScaleTypeName)
            .ToList();
            // An empty repository gives a successful empty list.
            return Task.FromResult<Result<List<Data>, Error>>(result);
        }
    }
}
