/*
 * Models a cluster aggregate with identifiers, a short code, primary and alternate names, and a
 * preferences entity that holds its language settings. Both update methods pass the language
 * options on to ClusterPreferences, so that entity must be loaded before either is called.
 * UpdateMainInfo also checks the names first and returns an error result, changing nothing, when a
 * check fails.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Model;
using System.ComponentModel.DataAnnotations;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Domain.Clusters {
    public class Cluster : AggregateRoot {
        public Cluster(Id clusterId,Id companyId, string clusterCode, string clusterName)
        {
         
            ClusterId = clusterId;
            CompanyId = companyId;
            ClusterCode = clusterCode;
            ClusterName = clusterName;
        }

        public Id ClusterId { get; private set; }

        [MaxLength(5)]
        public string ClusterCode { get; private set; } = null!;

        [MaxLength(80)]
        public string ClusterName { get; private set; } = null!;

        [MaxLength(80)]
        public string? ClusterNameAlternate { get; private set; }


        [MaxLength(512)]
        public string? LogoKey { get; private set; }

        public Id CompanyId { get; private set; }

        /// <summary>
        /// Starts as null! and is filled only when loaded with the cluster, as both specifications
        /// do through AddInclude; both update methods call into it directly.
        /// </summary>
        public virtual ClusterPreferences ClusterPreferences { get; private set; } = null!;

       
        public void UpdateCluster(bool useAlternateNames,
            string defaultLanguageCode, string? alternateLanguageCode)
        {            
            ClusterPreferences.UpdateClusterPreferences(useAlternateNames, defaultLanguageCode, alternateLanguageCode);
            
        }

        public Result<bool, Error> UpdateMainInfo(string clusterName,
            bool useAlternateNames,
            string defaultLanguageCode,
            string? clusterNameAlternate,
            string? alternateLanguageCode)
        {
            // Both checks run before any assignment, so a failed check leaves the cluster and its
            // preferences untouched.
            if (string.IsNullOrWhiteSpace(clusterName))
                return Error.ValueRequired("ClusterName", nameof(ClusterName));

            if (useAlternateNames && string.IsNullOrWhiteSpace(clusterNameAlternate))
                return Error.ValueRequired("ClusterNameAlternate", nameof(ClusterNameAlternate));

            ClusterName = clusterName;
            // When alternate names are off, the stored alternate name keeps its earlier value
            // rather than being cleared.
            if(useAlternateNames)
                ClusterNameAlternate = string.IsNullOrWhiteSpace(clusterNameAlternate) ? null : clusterNameAlternate.Trim();

            ClusterPreferences.UpdateClusterPreferences(useAlternateNames, defaultLanguageCode, alternateLanguageCode);

            return true;
        }
    }

}
