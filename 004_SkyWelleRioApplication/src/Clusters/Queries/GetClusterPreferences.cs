/*
 * Returns the cluster's language preferences together with readable language names. The handler
 * finds the cluster through ClusterWithPreferencesSpecification and looks up the stored default
 * and alternate codes in the system language repository. For each language it then picks either
 * the alternate name or the regular name. Alternate names are shown only when both the stored
 * preference and the query's DisplayAlternateNames are true. The UseAlternateNames value returned
 * in Data is always the stored flag, whatever the query asks.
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
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sky.WelleRio.Application.Clusters.Contracts;

namespace Sky.WelleRio.Application.Clusters.Queries;
public static class GetClusterPreferences
{
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        private Query(bool displayAlternateNames)
        {
            DisplayAlternateNames = displayAlternateNames;
        }

        public static Query Create(bool displayAlternateNames)
        {
            return new Query(displayAlternateNames);
        }

        /// <summary>
        /// The setter is private and is assigned only through Create.
        /// </summary>
        public bool DisplayAlternateNames { get; private set; }
    }
    public sealed class Data
    {
        public bool UseAlternateNames { get; set; } = false;
        /// <summary>
        /// Holds either the language's alternate name or its regular name, as chosen by the
        /// handler.
        /// </summary>
        public string? DefaultLanguageName { get; set; } = null!;
        public string? AlternateLanguageName { get; set; }
        public string DefaultLanguageCode { get; set; } = null!;
        public string? AlternateLanguageCode { get; set; }
        public ClusterPreferencesDTO ToClusterPreferencesDTO()
        {
            return new ClusterPreferencesDTO
            {
                UseAlternateNames = UseAlternateNames,
                DefaultLanguageCode = DefaultLanguageCode,
                AlternateLanguageCode = AlternateLanguageCode,
                DefaultLanguageName = DefaultLanguageName,
                AlternateLanguageName = AlternateLanguageName
            };
        }

    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private IReadOnlyRepository<Cluster> _clusterReadRepo;
        private readonly IReadOnlyRepository<SystemLanguage> _systemLanguage;
        public Handler(IReadOnlyRepository<Cluster> clusterReadRepo, IReadOnlyRepository<SystemLanguage> systemLanguage)
        {
            _clusterReadRepo = clusterReadRepo;
            _systemLanguage = systemLanguage;
        }

        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // UpdateClusterPreferences uses the same specification, so both work on the same
            // cluster.
            var cluster = _clusterReadRepo.Find(new ClusterWithPreferencesSpecification()).TryFirst();
            if (cluster.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("Cluster", "Cluster"));
            if (cluster.Value.ClusterPreferences == null)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound("ClusterPreferences", "ClusterPreferences"));
            // Example: a stored true with a query false gives false, so names stay regular even
            // though Data.UseAlternateNames reports true.
            var isUseAlternateNames = cluster.Value.ClusterPreferences.UseAlternateNames && query.DisplayAlternateNames;

            // First expects a system language with the stored default code and throws if none
            // matches. UpdateClusterPreferences checks the code against this same list before
            // storing it.
            var defaultLanguage = _systemLanguage.GetAll()
                                                 .First(s => s.LanguageCode.Equals(cluster.Value.ClusterPreferences.DefaultLanguageCode));
            // FirstOrDefault is used because the alternate code may be null. When nothing matches,
            // AlternateLanguage is null and AlternateLanguageName below is null as well.
            var AlternateLanguage = _systemLanguage.GetAll()
                                                   .FirstOrDefault(s => s.LanguageCode.Equals(cluster.Value.ClusterPreferences.AlternateLanguageCode));

            // Select maps the cluster held by the Maybe, and Value unwraps it; the emptiness check
            // above guarantees a value. If the alternate name is blank, the regular LanguageName
            // is used even when isUseAlternateNames is true.
            var clusterPreferencesData = cluster.Select(c => new Data
            {
                UseAlternateNames = c.ClusterPreferences.UseAlternateNames,
                DefaultLanguageCode = c.ClusterPreferences.DefaultLanguageCode,
                AlternateLanguageCode = c.ClusterPreferences.AlternateLanguageCode,
                DefaultLanguageName = (isUseAlternateNames && !string.IsNullOrWhiteSpace(defaultLanguage.LanguageNameAlternate)) ? defaultLanguage.LanguageNameAlternate : defaultLanguage.LanguageName,
                AlternateLanguageName = AlternateLanguage != null ? (isUseAlternateNames && !string.IsNullOrWhiteSpace(AlternateLanguage.LanguageNameAlternate)) ? AlternateLanguage.LanguageNameAlternate : AlternateLanguage.LanguageName : null
            }).Value;

            return Task.FromResult<Result<Data, Error>>(clusterPreferencesData);
        }
    }
}
