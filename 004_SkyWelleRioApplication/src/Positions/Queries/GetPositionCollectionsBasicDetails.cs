/*
 * Answers a query for a property's position collections as id and name pairs sorted by name. The
 * handler first loads cluster preferences and returns their error if that fails. Otherwise it
 * reads the collections whose PropertyId equals the query's and picks each display name. The
 * results are ordered by that name, and each Data item can be mapped to the public DTO.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Positions.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Positions.Queries;

public class GetPositionCollectionsBasicDetails
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        /// <summary>
        /// Property Id performed the request.
        /// </summary>
        public Id PropertyId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }

        /// <summary>
        /// The private constructor leaves Create as the only way to build a query. Both values are
        /// stored unchanged.
        /// </summary>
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
        public Id CollectionId { get; set; } = null!;

        public string CollectionName { get; set; } = null!;

        public PositionCollectionBasicDetailsDTO ToPositionCollectionBasicDetailsDTO()
        {
            // The int cast uses a conversion operator on Id to unwrap the plain value for the DTO.
            return new PositionCollectionBasicDetailsDTO()
            {
                CollectionId = (int)CollectionId,
                CollectionName = CollectionName
            };
        }
    }

    public sealed class Handler(IReadOnlyRepository<PositionCollection> systemCollectionReadRepo, GetClusterPreferences getClusterPreferences) : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<PositionCollection> _positionCollectionReadRepo = systemCollectionReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences = getClusterPreferences;

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            var clusterPreferences = _getClusterPreferences.GetData();
            if(clusterPreferences.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);

            // Alternate names need both the caller's flag and the cluster preference. For example,
            // DisplayAlternateNames true with UseAlternateNames false still yields primary names.
            // Even when both are true, a blank alternate falls back to the primary name.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // Sorting runs after projection, so collections are ordered by the name actually
            // shown, and alternate and primary names mix in one alphabetical list. No matches give
            // an empty list, not an error.
            var list = _positionCollectionReadRepo
                .GetAll()
                .Where(x => x.PropertyId.Equals(query.PropertyId))
                .Select(collection => new Data()
                {
                    CollectionId = collection.CollectionId,
                    CollectionName = isUseAlternateNames && !string.IsNullOrWhiteSpace(collection.CollectionNameAlternate) ? collection.CollectionNameAlternate : collection.CollectionName
                })
                .OrderBy(p => p.CollectionName)
                .ToList();

            return Task.FromResult<Result<List<Data>, Error>>(list);
        }
    }
}

/// <summary>
/// Holds a collection's primary and alternate names and its positions. Positions starts as an empty
/// list rather than null.
/// </summary>
public class PositionCollectionDTO
{
    public string CollectionNameAlternate { get; set; }
    public string CollectionName { get; set; } = null!;

    public List<PositionBasicDetailsDTO> Positions { get; set; } = new();
}
