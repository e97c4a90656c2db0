/*
 * Carries an employee's number and name, both null by default.
 */
namespace Sky.WelleRio.Application.Employees.Contracts;

public class GetEmployeesBasicDetailsDTO
{
	public string? EmployeeNumber { get; set; } = null;
	public string? EmployeeName { get; set; } = null;
}
