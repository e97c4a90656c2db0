/*
 * Selects clusters whose ClusterCode equals the given code exactly and loads each match's
 * ClusterPreferences with it.
 */
using Sky.NetCore.Repository;
using System.Linq.Expressions;

namespace Sky.WelleRio.Domain.Clusters.Specifications {
    public class ClusterByCodePreferencesSpecification: Specification<Cluster> {
        public ClusterByCodePreferencesSpecification(string clusterCode) : base(x => x.ClusterCode == clusterCode)
        {
            AddInclude(cluster => cluster.ClusterPreferences);

        }
    }
}
