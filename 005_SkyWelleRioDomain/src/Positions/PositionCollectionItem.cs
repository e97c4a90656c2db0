/*
 * Entity that links one position into one collection for a property. It is identified by the three
 * ids given at creation and also exposes navigation properties to the collection and the position.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Positions;

public class PositionCollectionItem(Id propertyId, Id collectionId, Id positionId) : Entity
{
    public Id PropertyId { get; private set; } = propertyId;
    public Id CollectionId { get; private set; } = collectionId;
    public Id PositionId { get; private set; } = positionId;
    /// <summary>
    /// Both navigation properties start as null behind null!, and nothing in this class assigns
    /// them.
    /// </summary>
    public virtual PositionCollection PositionCollection { get; private set; } = null!;
    public virtual Position Position { get; private set; } = null!;

    public static class Factory
    {
        public static PositionCollectionItem Create(Id propertyId, Id collectionId, Id positionId)
        {
            return new PositionCollectionItem(propertyId, collectionId, positionId);
        }
    }
}
