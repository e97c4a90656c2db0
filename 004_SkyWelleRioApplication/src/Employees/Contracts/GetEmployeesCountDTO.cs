/*
 * Carries two integer counts, AllCount and HasRolesCount, each zero by default.
 */
namespace Sky.WelleRio.Application.Employees.Contracts;

public class GetEmployeesCountDTO
{
	public int AllCount { get; set; }
	public int HasRolesCount { get; set; }
}
