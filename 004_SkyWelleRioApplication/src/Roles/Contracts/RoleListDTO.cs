/*
 * One row of a role list: id, name and employee count.
 */
namespace Sky.WelleRio.Application.Roles.Contracts
{
    public class RoleListDTO
    {
        public int RoleId { get; set; }
        public string RoleName { get; set; } = null!;
        public int EmployeesCount { get; set; }
    }
}
