using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Employees.Specifications;

/// <summary>
/// With the property id only, every employee of the property; with the employee number too, that
/// employee.
/// </summary>
public class EmployeePKSpecification : Specification<Employee>
{
    public EmployeePKSpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }

    public EmployeePKSpecification(Id propertyId, string employeeNumber) : base(x => x.PropertyId == propertyId && x.EmployeeNumber == employeeNumber)
    {
    }
}
