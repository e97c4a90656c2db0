/*
 * An admin unit listed for a role, with an optional parent id and a Linked flag.
 */
namespace Sky.WelleRio.Application.Roles.Contracts
{
    public class RolePropertyAdminUnitListDTO
    {
        public int AdminUnitId { get; set; }
        public string AdminUnitName { get; set; } = null!;
        public int? AdminUnitParentId { get; set; }
        public bool Linked { get; set; }
    }
}
