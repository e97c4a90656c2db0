/*
 * Pairs an employee state's numeric id with its name.
 */
namespace Sky.WelleRio.Application.Employees.Contracts
{
    public class EmployeeStateDTO
    {
        public int EmployeeStateId { get; set; }
        public string EmployeeStateName { get; set; } = null!;
    }
}
