using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.Resources;
using static Sky.WelleRio.Resources.Resx.OverallRatingDisplayModes;

namespace Sky.WelleRio.Domain.RatingScales
{
    /// <summary>
    /// Defines the different modes for displaying an overall rating.
    /// 1 -> Score only
    /// 2 -> Score and lable
    /// 3 -> Lable  only
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Enums")]
    public class OverallRatingMode : Enumeration, ISystemTable
    {
        /// <summary>
        /// Overall rating display mode that displays only the score.
        /// </summary>
        public static readonly OverallRatingMode ScoreOnly = new(Id.Of(1), "Score only");

        /// <summary>
        /// Overall rating display mode that displays both the score and a label.
        /// </summary>
        public static readonly OverallRatingMode ScoreAndLabel = new(Id.Of(2), "Score and label");

        /// <summary>
        /// Overall rating display mode that displays only a label.
        /// </summary>
        public static readonly OverallRatingMode LabelOnly = new(Id.Of(3), "Label only");

        /// <summary>
        /// Initializes a new instance of the <see cref="OverallRatingMode"/> class. for EfCore.
        /// </summary>
        private OverallRatingMode() : base()
        {
        }

        /// <summary>
        /// Constructs an OverallRatingMode with the specified unique identifier and name.
        /// </summary>
        /// <param name="id">Unique identifier for the overall rating mode.</param>
        /// <param name="name">Name of the of OverallRatingMode.</param>
        private OverallRatingMode(Id id, string name) : base(id, name)
        {
        }

        /// <summary>
        /// Gets the resource manager.
        /// </summary>
        /// <returns>The resource manager.</returns>
        public override ResourceManager GetResourceManager()
        {
            // Localized names for the display modes are read from this resource set.
            return Resources.Resx.OverallRatingDisplayModes.ResourceManager;
        }

        /// <summary>
        /// Retrieves the name of the OverallRatingModeId field.
        /// </summary>
        /// <returns>The database field name for the OverallRatingModeId.</returns>
        public override string GetIdDatabaseField()
        {
            // These strings must match the columns of the system table for the display modes. The
            // IDs 1 to 3 given to the static instances are presumably the stored row keys, so they
            // should not be renumbered.
            return "OverallRatingModeId";
        }

        /// <summary>
        /// Retrieves the name of the OverallRatingModeName field.
        /// </summary>
        /// <returns>The database field name for the OverallRatingModeName.</returns>
        public override string GetNameDatabaseField()
        {
            return "OverallRatingModeName";
        }

        /// <summary>
        /// Retrieves the name of the OverallRatingModeNameAlternate field.
        /// </summary>
        /// <returns>The database field name for the OverallRatingModeNameAlternate.</returns>
        public override string GetNameAlternateDatabaseField()
        {
            return "OverallRatingModeNameAlternate";
        }
    }
}
