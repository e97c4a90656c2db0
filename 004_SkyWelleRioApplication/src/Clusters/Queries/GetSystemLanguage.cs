/*
 * Lists every system language with its code and a display name. The handler first obtains the
 * cluster preferences through Common.GetClusterPreferences and returns that error if it fails. A
 * language's alternate name is used only when the query's DisplayAlternateNames and the cluster's
 * UseAlternateNames are both true and that language has a non-blank alternate name.
 */
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using MediatR;
using CSharpFunctionalExtensions;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Clusters.Specifications;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sky.WelleRio.Application.Clusters.Contracts;

namespace Sky.WelleRio.Application.Clusters.Queries;
public static class GetSystemLanguage
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(bool displayAlternateNames)
        {
            DisplayAlternateNames = displayAlternateNames;
        }

        public static Query Create(bool displayAlternateNames)
        {
            return new Query(displayAlternateNames);
        }

        public bool DisplayAlternateNames { get; private set; }
    }

    public sealed class Data
    {
        public string LanguageCode { get; set; } = null!;
        public string LanguageName { get; set; } = null!;

        public SystemLanguageDTO ToSystemLanguageDTO()
        {
            return new SystemLanguageDTO
            {
                LanguageCode = LanguageCode,
                LanguageName = LanguageName
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<SystemLanguage> _systemLanguage;
        /// <summary>
        /// This helper supplies the cluster preferences, and a failure from it ends the query.
        /// </summary>
        private readonly Common.GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<SystemLanguage> systemLanguage, Common.GetClusterPreferences getClusterPreferences)
        {
            _systemLanguage = systemLanguage;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            // Preferences are read even when DisplayAlternateNames is false, so a failure to get
            // them fails the query either way.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);

            // Example: a query true with a cluster false gives false, so every language gets its
            // regular name.
            bool useAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames ? true : false;

            // An alternate name made only of whitespace counts as blank, so LanguageName is
            // returned in its place.
            var data = _systemLanguage.GetAll().Select(s => new Data
            {
                LanguageCode = s.LanguageCode,
                LanguageName = useAlternateNames && !string.IsNullOrWhiteSpace(s.LanguageNameAlternate) ? s.LanguageNameAlternate : s.LanguageName,
            }).ToList()!;
            return Task.FromResult<Result<List<Data>, Error>>(data);
        }
    }
}
