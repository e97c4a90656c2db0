using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.AdminUnits.Specifications;

/// <summary>
/// Every admin unit of the property, without its positions; callers pick the units.
/// </summary>
public class AdminUnitPKSpecification : Specification<AdminUnit>
{
    public AdminUnitPKSpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
