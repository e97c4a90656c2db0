using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Positions.Specifications;

/// <summary>
/// Every position collection of the property, without its items; callers pick the collection.
/// </summary>
public class PositionCollectionPKSpecification : Specification<PositionCollection>
{
    public PositionCollectionPKSpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
