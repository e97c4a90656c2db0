/*
 * Applies no criteria of its own and only adds ClusterPreferences as an include for the loaded
 * clusters.
 */
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Clusters.Specifications {
    public class ClusterWithPreferencesSpecification : Specification<Cluster> {
        public ClusterWithPreferencesSpecification()
        {
            AddInclude(cluster => cluster.ClusterPreferences);

        }
    }
}
