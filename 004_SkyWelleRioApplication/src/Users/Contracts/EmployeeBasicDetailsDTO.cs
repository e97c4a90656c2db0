/*
 * Pairs an employee number with the employee name, both strings.
 */
namespace Sky.WelleRio.Application.Users.Contracts
{
    public class EmployeeBasicDetailsDTO
    {
        public string EmployeeNumber { get; set; }

        public string EmployeeName { get; set; }
    }
}
