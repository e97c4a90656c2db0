using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;
using Sky.WelleRio.Domain.Interfaces;

namespace Sky.WelleRio.Domain.Grades.Specifications;

/// <summary>
/// Active interfaces of one type, each with its properties and their position, grade, admin unit
/// and employee type mappings, which the sync handlers read and change.
/// </summary>
public class ActiveInterfaceByTypeWithPropertiesSpecification : Specification<Interface>
{
    public ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType interfaceType) : base(x => x.IsActive && x.InterfaceTypeId == interfaceType.ID)
    {
        AddInclude(x => x.InterfaceProperties);
        AddInclude("InterfaceProperties.InterfacePositions");
        AddInclude("InterfaceProperties.InterfaceGrades");
        AddInclude("InterfaceProperties.InterfaceAdminUnits");
        AddInclude("InterfaceProperties.InterfaceEmployeeTypes");
    }
}
