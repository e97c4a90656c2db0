using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Positions.Specifications;

/// <summary>
/// With the property id only, every position of the property; with the position id too, that
/// position. Grades are not loaded.
/// </summary>
public class PositionPKSpecification : Specification<Position>
{
    public PositionPKSpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }

    public PositionPKSpecification(Id propertyId, Id positionId) : base(x => x.PropertyId == propertyId && x.PositionId == positionId)
    {
    }
}
