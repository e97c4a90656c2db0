/*
 * Selects one position collection, matched on property and collection id, with its items included.
 */
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Positions.Specifications;

/// <summary>
/// The position collection with its items.
/// </summary>
public class PositionCollectionPKSpecificationWithItems : Specification<PositionCollection>
{
    /// <summary>
    /// A collection id paired with the wrong property id matches nothing.
    /// </summary>
    public PositionCollectionPKSpecificationWithItems(Id propertyId, Id collectionId) : base(x => x.PropertyId == propertyId && x.CollectionId == collectionId)
    {
        AddInclude(x => x.PositionCollectionItems);
    }
}
