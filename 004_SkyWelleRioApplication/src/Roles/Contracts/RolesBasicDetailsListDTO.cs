/*
 * Minimal role entry carrying only its id and name.
 */
namespace Sky.WelleRio.Application.Roles.Contracts
{
    public class RolesBasicDetailsListDTO
    {
        public int RoleId { get; set; }
        public string RoleName { get; set; } = null!;
    }
}
