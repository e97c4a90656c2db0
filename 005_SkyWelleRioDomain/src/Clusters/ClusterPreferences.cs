/*
 * Holds a cluster's language settings: whether alternate names are used, a default language code
 * and an optional alternate code, each at most three characters.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Clusters {
    public class ClusterPreferences : Entity {
        public ClusterPreferences(Id clusterId)
        {
            ClusterId = clusterId;            
        }

        public Id ClusterId { get; private set; }
        public bool UseAlternateNames { get; private set; } = false;

        [MaxLength(3)]
        public string DefaultLanguageCode { get; private set; } = null!;

        [MaxLength(3)]
        public string? AlternateLanguageCode { get; private set; }


        /// <summary>
        /// The default code is trimmed, so it must not be null. The alternate code changes only
        /// when alternate names are on, and blanks become null: "  " stores null, " abc " stores
        /// "abc".
        /// </summary>
        public void UpdateClusterPreferences(bool useAlternateNames, string defaultLanguageCode, string? alternateLanguageCode)
        {
            UseAlternateNames = useAlternateNames;
            DefaultLanguageCode = defaultLanguageCode.Trim();
            if (useAlternateNames) 
                AlternateLanguageCode = string.IsNullOrWhiteSpace(alternateLanguageCode) ? null : alternateLanguageCode.Trim();
        }
    }
}
