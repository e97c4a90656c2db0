using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Positions.Specifications;

/// <summary>
/// Positions of the property (or the one position) with their grades loaded.
/// </summary>
public class PositionWithGradesSpecification : Specification<Position>
{
    public PositionWithGradesSpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
        AddInclude(x => x.PositionGrades);
    }

    public PositionWithGradesSpecification(Id propertyId, Id positionId) : base(x => x.PropertyId == propertyId && x.PositionId == positionId)
    {
        AddInclude(x => x.PositionGrades);
    }
}
