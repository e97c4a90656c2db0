/*
 * One row of an employee list: property id, name and symbol; the employee's number, name, position
 * and photo key; and a role count.
 */
namespace Sky.WelleRio.Application.Employees.Contracts;

public class GetEmployeesListDTO
{
	public int PropertyId { get; set; }
	public int EmployeeRolesCount { get; set; }

	public string? PropertyName { get; set; } = null;
	public string? PropertySymbol { get; set; } = null;
	public string? EmployeeNumber { get; set; } = null;
	public string? EmployeeName { get; set; } = null;
	public string? EmployeePosition { get; set; } = null;
	public string? EmployeePhotoKey { get; set; }
}
