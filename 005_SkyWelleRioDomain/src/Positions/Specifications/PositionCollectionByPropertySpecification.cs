using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Positions.Specifications;

/// <summary>
/// Every position collection of the property, without its items.
/// </summary>
public class PositionCollectionByPropertySpecification : Specification<PositionCollection>
{
    public PositionCollectionByPropertySpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
