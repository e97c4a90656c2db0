/*
 * Links a role's property link to an admin unit by role, property and admin unit ids, with
 * references to the RoleProperty and the AdminUnit. It also provides static methods that build the
 * errors returned when such a link is refused.
 */
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
namespace Sky.WelleRio.Domain.Roles
{
    public class RoleAdminUnit : Entity
    {
        public RoleAdminUnit(Id roleId, Id propertyId, Id adminUnitId)
        {
            RoleId = roleId;
            PropertyId = propertyId;
            AdminUnitId = adminUnitId;
        }

        public Id RoleId { get; private set; }
        public Id PropertyId { get; private set; }
        public Id AdminUnitId { get; private set; }
        /// <summary>
        /// The constructor sets only the three ids; these references stay null until something else
        /// assigns them.
        /// </summary>
        public virtual RoleProperty RoleProperty { get; private set; } = null!;
        public virtual AdminUnits.AdminUnit AdminUnit { get; private set; } = null!;

        public static Error AdminUnitMustHaveNoDecendants(Id adminUnitId)
        {
            return new Error("RoleAdminUnit", $"Role can not be linked to parent admin unit: {adminUnitId}");
        }

        public static Error AdminUnitCannotBeUpdated(Id adminUnitId)
        {
            // The id's value fills the {0} placeholder through an ExceptionKeyword.
            return new Error("AdminUnit", "Admin unit can not be updated: {0}", [new ExceptionKeyword(adminUnitId.Value.ToString())]);
        }
        public static Error RoleCannotBeLinkedToInactiveAdminUnit(Id adminUnitId)
        {
            return new Error("AdminUnit", "Role can not be linked to inactive admin unit");
        }
    }
}
