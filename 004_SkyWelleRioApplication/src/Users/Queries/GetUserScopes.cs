/*
 * Lists every user scope as an id and display name pair, choosing between each scope's primary and
 * alternate name. Handler first reads the cluster preferences through GetClusterPreferences, and a
 * failure there ends the query with that error. Otherwise all scopes are loaded, projected into
 * Data and sorted by ScopeId. Data.ToUserScopeDTO copies the two fields into the contract type.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Users.Contracts;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Users.Queries;
public static class GetUserScopes
{

    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        /// <summary>
        /// Private, so instances come only from Create.
        /// </summary>
        private Query(bool displayAlternateNames)
        {
            DisplayAlternateNames = displayAlternateNames;
        }

        public bool DisplayAlternateNames { get; }
        public static Query Create(bool displayAlternateNames)
        {
            return new Query(displayAlternateNames);
        }
    }

    public sealed class Data
    {
        public int ScopeId { get; set; }
        public string ScopeName { get; set; } = null!;

        public UserScopeDTO ToUserScopeDTO() => new()
        {
            ScopeId = ScopeId,
            ScopeName = ScopeName,
        };
    }

    public sealed class Handler(IReadOnlyRepository<UserScope> userScopeReadRepo,
        GetClusterPreferences getClusterPreferences) : IRequestHandler<QueryEnvelope<Query,
        Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<UserScope> _userScopeReadRepo = userScopeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences = getClusterPreferences;

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // Preferences are read before any scope, so a preferences error returns without
            // querying the scope repository.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            // The Error converts implicitly into a failed Result of the handler's type.
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);

            // Alternate names are used only when both the caller and the cluster preferences ask
            // for them; a blank alternate falls back to the primary name.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // ToList loads every scope before the projection, so the name choice runs in memory.
            // No filter is applied, and an empty repository yields an empty list as a success.
            // Sorting is ascending by ScopeId, so ids 7, 2 and 5 come back as 2, 5 and 7.
            var data = _userScopeReadRepo.GetAll()
                .ToList()
                .Select(scope => new Data
                {
                    ScopeId = scope.ID,
                    ScopeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(scope.NameAlternate) ? scope.NameAlternate : scope.Name
                })
                .OrderBy(scope => scope.ScopeId)
                .ToList();

            // The list converts implicitly into a successful Result.
            return Task.FromResult<Result<List<Data>, Error>>(data);
        }
    }
}
