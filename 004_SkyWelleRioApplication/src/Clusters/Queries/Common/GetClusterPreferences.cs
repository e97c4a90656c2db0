/*
 * Reads the single cluster's preferences through ClusterWithPreferencesSpecification, taking the
 * first cluster the repository returns. When that cluster has no preferences attached, it returns
 * a NotFound error naming ClusterPreferences and the cluster id; otherwise it returns the
 * preferences. GetMyAppraisalRequests uses it to decide whether alternate names are allowed.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Clusters.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Clusters.Queries.Common;

public class GetClusterPreferences
{
    private readonly IReadOnlyRepository<Cluster> _clusterReadRepo;

    public GetClusterPreferences(IReadOnlyRepository<Cluster> clusterReadRepo)
    {
        _clusterReadRepo = clusterReadRepo;
    }

    public Result<ClusterPreferences, Error> GetData()
    {
        var cluster = _clusterReadRepo.Find(new ClusterWithPreferencesSpecification()).FirstOrDefault();
        var clusterPreferences = cluster!.ClusterPreferences;
        // The code dereferences cluster without a check, so it expects the specification to find a
        // cluster.
        if (clusterPreferences == null)
            return Error.NotFound(nameof(ClusterPreferences), nameof(ClusterPreferences), cluster!.ClusterId);

        return clusterPreferences;
    }
}
