/*
 * A user's details: login id, names and alternates, photo key, position, employee number, cluster
 * properties count, the user's properties and which one is the default.
 */
using System.Collections.Generic;

namespace Sky.WelleRio.Application.Users.Contracts
{
    public class UserAuthInfoDTO
    {
        public string LoginId { get; set; } = null;

        public string UserName { get; set; } = null;

        /// <summary>
        /// Nullable, so a user may have no default property.
        /// </summary>
        public int? DefaultPropertyId { get; set; }

        public List<Property> UserProperties { get; set; } = null;
        
        public string UserNameAlternate { get; set; } 

        public string UserPhotoKey { get; set; }

        public string PositionName { get; set; }
        public string PositionNameAlternate { get; set; }

        public string EmployeeNumber { get; set; }

        public bool UseAlternateNames { get; set; }
        
        public int ClusterPropertiesCount { get; set; }
        
        
    }
}
