/*
 * Describes one entry in a user's UserProperties list: its ids and names, menu rights with their
 * menus, default page size, overall rating mode and whether competency categories are used.
 */
using System.Collections.Generic;
using Sky.WelleRio.Resources;
using Sky.WelleRio.Application.OverallRatings.Contracts;

namespace Sky.WelleRio.Application.Users.Contracts
{
    public class Property
    {
        public int PropertyId { get; set; }

        public string PropertyName { get; set; } = null;
        
        public string PropertyNameAlternate { get; set; }

        public int WeighingMethodId { get; set; }
        
        /// <summary>
        /// Nullable, so a property may have no competency rating scale.
        /// </summary>
        public int? CompetencyRatingScaleId { get; set; }

        public string PropertyMenuRights { get; set; } = null;

        public List<Menu> Menus { get; set; } = null;

        public int DefaultPageSize { get; set; }

        public OverallRatingModes OverallRatingMode { get; set; }

        public bool UseCompetencyCategory { get; set; }



    }

   

   

   

    
}
