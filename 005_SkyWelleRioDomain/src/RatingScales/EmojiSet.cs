using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.Resources;
using static Sky.WelleRio.Resources.Resx.EmojiSets;

namespace Sky.WelleRio.Domain.RatingScales
{
    /// <summary>
    /// Defines a set of emojis used for rating with custom name.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Enums")]
    public class EmojiSet : Enumeration, ISystemTable
    {
        /// <summary>
        /// Represents an emoji set consisting of three faces emojis.
        /// </summary>
        public static readonly EmojiSet ThreeFaces = new(id: Id.Of(1), name: nameof(ThreeFaces));

        /// <summary>
        /// Represents an emoji set consisting of four faces emojis.
        /// </summary>
        public static readonly EmojiSet FourFaces = new(id: Id.Of(2), name: nameof(FourFaces));

        /// <summary>
        /// Represents an emoji set consisting of three stars emojis.
        /// </summary>
        public static readonly EmojiSet ThreeStars = new(id: Id.Of(3), name: nameof(ThreeStars));

        /// <summary>
        ///Represents an emoji set consisting of four stars emojis.
        /// </summary>
        public static readonly EmojiSet FourStars = new(id: Id.Of(4), name: nameof(FourStars));

        /// <summary>
        /// Initializes a new instance of the <see cref="EmojiSet"/> class. for EfCore.
        /// </summary>
        private EmojiSet() : base()
        {
        }

        /// <summary>
        /// Constructs an EmojiSet with the specified unique identifier and name.
        /// </summary>
        /// <param name="id">Unique identifier for the emoji set.</param>
        /// <param name="name">Name of the of Emoji Set.</param>
        private EmojiSet(Id id, string name) : base(id, name)
        {

        }

        /// <summary>
        /// Gets the resource manager.
        /// </summary>
        /// <returns>The resource manager.</returns>
        public override ResourceManager GetResourceManager()
        {
            // Localized display names for the emoji sets are looked up in this resource set,
            // keyed by id ("I01", "I02", ...) as Enumeration.Localize reads them.
            return Resources.Resx.EmojiSets.ResourceManager;
        }

        /// <summary>
        /// Retrieves the name of the EmojiSetId field.
        /// </summary>
        /// <returns>The database field name for the EmojiSetId.</returns>
        public override string GetIdDatabaseField()
        {
            // The names returned here and below must match the columns of the system table that
            // stores the emoji sets. Renaming a column without changing these strings breaks the
            // mapping.
            return "EmojiSetId";
        }

        /// <summary>
        /// Retrieves the name of the EmojiSetName field.
        /// </summary>
        /// <returns>The database field name for the EmojiSetName.</returns>
        public override string GetNameDatabaseField()
        {
            return "EmojiSetName";
        }

        /// <summary>
        /// Retrieves the name of the EmojiSetNameAlternate field.
        /// </summary>
        /// <returns>The database field name for the EmojiSetNameAlternate.</returns>
        public override string GetNameAlternateDatabaseField()
        {
            return "EmojiSetNameAlternate";
        }
    }
}
