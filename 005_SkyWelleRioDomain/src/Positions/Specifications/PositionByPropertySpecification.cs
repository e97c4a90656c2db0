using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Positions.Specifications;

/// <summary>
/// Every position of the property.
/// </summary>
public class PositionByPropertySpecification : Specification<Position>
{
    public PositionByPropertySpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
