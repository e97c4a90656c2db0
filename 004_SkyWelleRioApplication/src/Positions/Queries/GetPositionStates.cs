/*
 * Answers a query for all position states as id and display-name pairs, sorted by that name. The
 * handler reads cluster preferences first, and if that fails it returns the error without reading
 * any states. Alternate names are shown only when the query asks for them and the cluster
 * preference allows them. Even then each state falls back to its primary name when its alternate
 * is blank. Callers can turn each Data item into a PositionStateDTO.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Positions.Contracts;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Positions.Queries
{
    public static class GetPositionStates
    {
        #region Query
        /// <summary>
        /// The constructor is private, so instances come only from Create; the flag is just a
        /// request, because the handler also checks the cluster preference.
        /// </summary>
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            public bool DisplayAlternateNames { get; private set; }

            private Query(bool displayAlternateNames)
            {
                DisplayAlternateNames = displayAlternateNames;
            }

            public static Query Create(bool displayAlternateNames)
            {
                return new Query(displayAlternateNames);
            }
        }
        #endregion

        #region Data
        public sealed class Data
        {
            public Id PositionStateId { get; set; } = null!;

            public string PositionStateName { get; set; } = null!;

            public PositionStateDTO ToPositionStateDTO()
            {
                // The cast to int uses an explicit conversion that Id must define for this line to
                // compile.
                var dto = new PositionStateDTO
                {
                    PositionStateId = (int)PositionStateId,
                    PositionStateName = PositionStateName
                };

                return dto;
            }
        }
        #endregion

        #region Handler
        /// <summary>
        /// All work runs synchronously, and the outcome is wrapped in an already-completed Task.
        /// </summary>
        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            #region Properties
            private IReadOnlyRepository<PositionState> _positionStateReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;
            #endregion

            #region Constructor
            public Handler(IReadOnlyRepository<PositionState> positionStateReadRepo, GetClusterPreferences getClusterPreferences)
            {
                _positionStateReadRepo = positionStateReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }
            #endregion

            #region Methods
            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;

                var clusterPreferencesResult = _getClusterPreferences.GetData();
                if (clusterPreferencesResult.IsFailure)
                    return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);

                // Both flags must be true: a query asking for alternates with the preference off
                // yields false, so only primary names are used.
                var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

                // The name is chosen per state, so a NameAlternate of "  " falls back to Name.
                // Sorting runs on the chosen name, so the order follows the displayed text.
                var data = _positionStateReadRepo.GetAll()
                    .Select(state => new Data
                    {
                        PositionStateId = state.ID,
                        PositionStateName = isUseAlternateNames && !string.IsNullOrWhiteSpace(state.NameAlternate) ? state.NameAlternate : state.Name
                    })
                    .OrderBy(state => state.PositionStateName)
                    .ToList();

                // Result.Success(data).Value is the list itself, which converts implicitly back
                // into a successful Result.
                return Task.FromResult<Result<List<Data>, Error>>(Result.Success(data).Value);
            }
            #endregion
        }
        #endregion
    }
}
