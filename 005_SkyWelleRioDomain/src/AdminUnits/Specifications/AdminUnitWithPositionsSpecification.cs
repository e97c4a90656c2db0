using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.AdminUnits.Specifications;

/// <summary>
/// Admin units of the property (or the one unit) with their positions loaded.
/// </summary>
public class AdminUnitWithPositionsSpecification : Specification<AdminUnit>
{
    public AdminUnitWithPositionsSpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
        AddInclude(x => x.AdminUnitPositions);
    }

    public AdminUnitWithPositionsSpecification(Id propertyId, Id adminUnitId) : base(x => x.PropertyId == propertyId && x.AdminUnitId == adminUnitId)
    {
        AddInclude(x => x.AdminUnitPositions);
    }
}
