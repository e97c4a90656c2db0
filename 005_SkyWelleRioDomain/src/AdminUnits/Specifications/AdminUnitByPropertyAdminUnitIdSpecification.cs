using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.AdminUnits.Specifications;

/// <summary>
/// The admin unit with the given id in the property.
/// </summary>
public class AdminUnitByPropertyAdminUnitIdSpecification : Specification<AdminUnit>
{
    public AdminUnitByPropertyAdminUnitIdSpecification(Id propertyId, Id adminUnitId) : base(x => x.PropertyId == propertyId && x.AdminUnitId == adminUnitId)
    {
    }
}
