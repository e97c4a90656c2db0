using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Employees.Specifications;

/// <summary>
/// With the property id only, every employee type of the property; with the type id too, that type.
/// </summary>
public class EmployeeTypesPKSpecification : Specification<EmployeeType>
{
    public EmployeeTypesPKSpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }

    public EmployeeTypesPKSpecification(Id propertyId, Id employeeTypeId) : base(x => x.PropertyId == propertyId && x.EmployeeTypeId == employeeTypeId)
    {
    }
}
