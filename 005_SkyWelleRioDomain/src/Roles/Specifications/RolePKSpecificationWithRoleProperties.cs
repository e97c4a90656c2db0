using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Roles.Specifications;

/// <summary>
/// The role with its properties and, for each, its admin units and user roles.
/// </summary>
public class RolePKSpecificationWithRoleProperties : Specification<Role>
{
    public RolePKSpecificationWithRoleProperties(Id roleId) : base(x => x.RoleId == roleId)
    {
        AddInclude(x => x.RoleProperties);
        AddInclude("RoleProperties.RoleAdminUnits");
        AddInclude("RoleProperties.UserRoles");
    }
}
