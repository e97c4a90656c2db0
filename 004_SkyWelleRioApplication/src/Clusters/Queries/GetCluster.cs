/*
 * Reads one cluster's identity fields, its code, names and logo key, and returns them as Data.
 * ToClusterDTO maps Data for callers. The query takes no parameters. The handler projects clusters
 * from the read repository with no filter and keeps only the first row.
 */
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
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
public static class GetCluster
{
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        private Query()
        {
        }

        /// <summary>
        /// Query has no fields, and because the constructor is private, Create is the only way to
        /// build one.
        /// </summary>
        public static Query Create()
        {
            return new Query();
        }
    }

    public sealed class Data
    {
        public Id ClusterId { get; set; } = null!;

        public Id CompanyId { get; set; } = null!;

        public string ClusterCode { get; set; } = null!;
        public string ClusterName { get; set; } = null!;
        public string ClusterNameAlternate { get; set; }
        public string? LogoKey { get; set; }
        /// <summary>
        /// When ClusterNameAlternate is null or empty, the DTO repeats ClusterName in that slot;
        /// for example, name "North" with alternate "" maps to alternate "North".
        /// </summary>
        public ClusterDTO ToClusterDTO()
        {
            return new ClusterDTO
            {
                ClusterId = ClusterId,
                ClusterCode = ClusterCode,
                ClusterName = ClusterName,
                ClusterNameAlternate = string.IsNullOrEmpty(ClusterNameAlternate) ? ClusterName : ClusterNameAlternate,
                LogoKey = LogoKey,
                CompanyId = CompanyId
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private IReadOnlyRepository<Cluster> _clusterReadRepo;
        public Handler(IReadOnlyRepository<Cluster> clusterReadRepo)
        {
            _clusterReadRepo = clusterReadRepo;
        }

        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // The projection happens inside Select, so only these fields are copied.
            // FirstOrDefault takes the first cluster in repository order, and no specification
            // narrows the set.
            Data clusterData = _clusterReadRepo.GetAll().Select(c => new Data
            {
                ClusterId = c.ClusterId,
                CompanyId = c.CompanyId,
                ClusterCode = c.ClusterCode,
                ClusterName = c.ClusterName,
                ClusterNameAlternate = c.ClusterNameAlternate,
                LogoKey = c.LogoKey,
            }).FirstOrDefault()!;

            return Task.FromResult<Result<Data, Error>>(clusterData);
        }
    }
}
