using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Employees.Specifications;

/// <summary>
/// Employees with the given number, in any property.
/// </summary>
public class EmployeeByEmpnoSpecification : Specification<Employee>
{
    public EmployeeByEmpnoSpecification(string employeeNumber) : base(x => x.EmployeeNumber == employeeNumber)
    {
    }
}
