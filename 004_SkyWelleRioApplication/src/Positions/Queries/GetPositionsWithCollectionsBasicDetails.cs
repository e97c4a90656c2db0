/*
 * Returns one name-sorted list for a property that mixes its active positions with its position
 * collections. Each entry carries a key type, so ids from the two sources stay distinguishable.
 * Cluster preferences are read first, and a failure is returned before either repository is
 * queried. Both sources choose names by the same rule: the alternate name is used only when the
 * query asks for it, the preference allows it and the alternate is not blank. An optional search
 * text filters both sequences by that chosen name before they run; then collections are appended
 * to positions and the combined list is sorted again.
 */
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Positions.Contracts;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Positions.Queries
{
    public static class GetPositionsWithCollectionsBasicDetails
    {
        #region Query
        /// <summary>
        /// A null or whitespace Search means no filtering in the handler.
        /// </summary>
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            public Id PropertyId { get; private set; }
            public bool DisplayAlternateNames { get; private set; }

            public string Search { get; private set; }

            private Query(Id propertyId, bool displayAlternateNames, string search)
            {
                PropertyId = propertyId;
                Search = search;
                DisplayAlternateNames = displayAlternateNames;
            }

            public static Query Create(Id propertyId, bool displayAlternateNames, string searchValue)
            {
                return new Query(propertyId, displayAlternateNames, searchValue);
            }
        }
        #endregion

        #region Data
        public sealed class Data
        {
            /// <summary>
            /// Key alone could collide between sources, since position 5 and collection 5 both have
            /// Key 5; Type is what tells them apart.
            /// </summary>
            public CollectionItemKey<int> PositionKey { get; set; } = null!;

            public string PositionName { get; set; } = null!;


            #region Methods
            /// <summary>
            /// Only the display name is exposed as searchable text, not the key.
            /// </summary>
            public string SearchableText() => PositionName;
            #endregion

            public PositionsWithCollectionsBasicDetailsDTO ToCompositePositionsBasicDetailsDTO()
            {
                var dto = new PositionsWithCollectionsBasicDetailsDTO
                {
                    PositionKey = PositionKey,
                    PositionName = PositionName
                };

                return dto;
            }
        }
        #endregion

        #region Handler
        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            #region Properties
            private IReadOnlyRepository<Position> _positionReadRepo;
            private IReadOnlyRepository<PositionCollection> _positionCollectionReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;
            #endregion

            #region Constructor
            public Handler(IReadOnlyRepository<Position> positionReadRepo, IReadOnlyRepository<PositionCollection> positionCollectionReadRepo, GetClusterPreferences getClusterPreferences)
            {
                _positionReadRepo = positionReadRepo;
                _positionCollectionReadRepo = positionCollectionReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }
            #endregion

            #region Methods
            /// <summary>
            /// The work is synchronous, and the result is returned as an already-completed Task.
            /// </summary>
            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;

                var clusterPreferencesResult = _getClusterPreferences.GetData();
                if (clusterPreferencesResult.IsFailure)
                    return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);

                // Alternates apply only when both the query flag and the cluster preference are
                // true.
                var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

                // Positions are limited to the requested property and to active ones. The sequence
                // stays deferred until ToList below, so the search filter added later becomes part
                // of it.
                var positions = _positionReadRepo.GetAll().Where(position => position.PropertyId.Equals(query.PropertyId) && position.IsActive).Select(position => new Data
                {
                    PositionKey = new CollectionItemKey<int>
                    {
                        Type = KeyType.Position,
                        Key = position.PositionId.Value
                    },

                    PositionName = isUseAlternateNames && !string.IsNullOrWhiteSpace(position.PositionNameAlternate)
                                        ? position.PositionNameAlternate
                                        : position.PositionName
                });

                // Collections are filtered by property only; no active flag is checked for them.
                var collections = _positionCollectionReadRepo.GetAll().Where(collection => collection.PropertyId.Equals(query.PropertyId))
                                                     .Select(collection => new Data
                                                     {
                                                         PositionKey = new CollectionItemKey<int>
                                                         {
                                                             Type = KeyType.Collection,
                                                             Key = collection.CollectionId.Value
                                                         },

                                                         PositionName = isUseAlternateNames && !string.IsNullOrWhiteSpace(collection.CollectionNameAlternate)
                                                                            ? collection.CollectionNameAlternate
                                                                            : collection.CollectionName
                                                     });

                // Matching runs against the already chosen display name. With alternates on, a
                // position named A whose alternate is B is found by searching B but not A.
                if (!string.IsNullOrWhiteSpace(query.Search))
                {
                    positions = positions.Search(g => g.PositionName).Containing(query.Search);
                    collections = collections.Search(g => g.PositionName).Containing(query.Search);
                }

                // Both sequences execute here, once each, after any search filter has been
                // attached.
                var data = positions.ToList();
                var collectionData = collections.ToList();

                // Collections are appended after positions, so a merged list exists before
                // sorting.
                if (collectionData.Count > 0)
                    data.AddRange(collectionData);

                // Sorting again interleaves the two sources by name. OrderBy is stable, so when
                // names tie a position stays ahead of a collection.
                data = data.OrderBy(p => p.PositionName).ToList();

                // The list converts implicitly into a successful Result through
                // Result.Success(data).Value.
                return Task.FromResult<Result<List<Data>, Error>>(Result.Success(data).Value);
            }
            #endregion
        }
        #endregion
    }
}
