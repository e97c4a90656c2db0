/*
 * Lists every property that joins to a cluster, sorted by the name it displays. Cluster
 * preferences are read first, but only to decide whether alternate property names may be shown. No
 * cluster filter is applied, so properties from every joined cluster appear. Each Data row can be
 * turned into the fuller PropertyMainDTO or the minimal PropertyBasicDetailsDTO.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Properties.Contracts;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Properties.Queries;

public class GetPropertiesBasicDetails
{
    /// <summary>
    /// Unlike the setup queries, this request has a public constructor as well as Create, and
    /// carries no property id.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Query(bool displayAlternateNames)
        {
            DisplayAlternateNames = displayAlternateNames;
        }
        public bool DisplayAlternateNames { get; private set; } = false;
        public static Query Create(bool displayAlternateNames)
        {
            return new Query(displayAlternateNames);
        }
    }

    /// <summary>
    /// One listed property; PropertyName already holds the chosen display name, either primary or
    /// alternate.
    /// </summary>
    public class Data
    {
        public Id PropertyId { get; set; } = null!;
        public string PropertyCode { get; set; } = null!;
        public string ClusterCode { get; set; } = null!;
        public string PropertyName { get; set; } = null!;

        /// <summary>
        /// Casts the Id value object to int; PropertyNameAlternate is not set on the DTO.
        /// </summary>
        public PropertyMainDTO ToPropertyMainDTO()
        {
            return new PropertyMainDTO
            {
                PropertyId = (int)PropertyId,
                ClusterCode = ClusterCode,
                PropertyCode = PropertyCode,
                PropertyName = PropertyName
            };
        }

        /// <summary>
        /// Keeps only the id, cast to int, and the already-chosen display name.
        /// </summary>
        public PropertyBasicDetailsDTO ToPropertyBasicDetailsDTO()
        {
            return new PropertyBasicDetailsDTO
            {
                PropertyId = (int)PropertyId,
                PropertyName = PropertyName
            };
        }
    }
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<Property> _propertyReadRepo;
        private IReadOnlyRepository<Cluster> _clusterReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(IReadOnlyRepository<Property> propertyReadRepo, IReadOnlyRepository<Cluster> clusterReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _propertyReadRepo = propertyReadRepo;
            _clusterReadRepo = clusterReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            // A cluster preferences error becomes the whole result through the Result type's
            // implicit conversion from Error.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);
            var useAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;
            // This is an inner join on ClusterId, so a property with no matching cluster is left
            // out. Sorting uses the displayed name: with alternates on, properties "B" (alternate
            // "A") and "A2" (no alternate) list as "A", then "A2".
            List<Data> result = _propertyReadRepo.GetAll()
                .Join(_clusterReadRepo.GetAll(), property => property.ClusterId, cluster => cluster.ClusterId,
                (property, cluster) => new Data
                {
                    PropertyId = property.PropertyId,
                    ClusterCode = cluster.ClusterCode,
                    PropertyCode = property.PropertyCode,
                    PropertyName = useAlternateNames && !string.IsNullOrWhiteSpace(property.PropertyNameAlternate) ? property.PropertyNameAlternate : property.PropertyName
                }).OrderBy(p => p.PropertyName).ToList();
            // The list can be empty, which is still a success.
            return Task.FromResult<Result<List<Data>, Error>>(result);
        }
    }
}
