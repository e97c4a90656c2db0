/*
 * Returns every appraisal state with its display name, sorted by that name. The handler reads the
 * cluster preferences first and returns their error if they fail. Otherwise it projects each state
 * to Data, choosing the alternate name only when the query flag, the cluster preference and a
 * non-blank alternate name all allow it. Data.ToAppraisalStateDTO then turns each row into the
 * contract type.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.Extensions.Localization;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Competencies;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetAppraisalStates
{
    /// <summary>
    /// Carries only the alternate-name flag; there is no filter, so every state is returned.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(bool displayAlternateNames)
        {
            DisplayAlternateNames = displayAlternateNames;
        }

        public bool DisplayAlternateNames { get; private set; }

        public static Query Create(bool displayAlternateNames) => new Query(displayAlternateNames);
    }

    public sealed class Data
    {
        public Id StateId { get; set; } = null;
        public string StateName { get; set; } = null;

        /// <summary>
        /// StateId is converted to int with an explicit cast, so a row whose StateId was left at
        /// its null default cannot be converted this way.
        /// </summary>
        public AppraisalStateDTO ToAppraisalStateDTO()
        {
            return new AppraisalStateDTO
            {
                AppraisalStateId = (int)StateId,
                AppraisalStateName = StateName
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<AppraisalState> _appraisalStateReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<AppraisalState> appraisalStateReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _appraisalStateReadRepo = appraisalStateReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // A failed preference lookup ends the query before the states are read.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);

            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // The name choice and the ordering come before ToList, so rows are sorted by the name
            // actually shown. With alternate names on, a state whose alternate name is blank sorts
            // by its primary name among the others.
            var result = _appraisalStateReadRepo
                .GetAll()
                .Select(appraisalState => new Data
                {
                    StateId = appraisalState.StateId,
                    StateName = isUseAlternateNames == true && !string.IsNullOrWhiteSpace(appraisalState.StateNameAlternate)
                         ? appraisalState.StateNameAlternate
                         : appraisalState.StateName
                })
                .OrderBy(x => x.StateName)
                .ToList();

            return Task.FromResult<Result<List<Data>, Error>>(result);
        }
    }
}
