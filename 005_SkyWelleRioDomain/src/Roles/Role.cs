/*
 * Represents a role as an aggregate with names, a description, a digit string of menu rights, an
 * active flag and a list of RoleProperty links. New roles are built only through the nested
 * Factory, which checks the names and fills in defaults before returning a Result. UpdateMainInfo
 * applies the same checks to an existing role. Property links are added by property id, with
 * duplicates rejected, and are removed only after their admin units and user roles are cleared.
 * Failures come back as Error values inside a Result, not as exceptions.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Roles
{
    public class Role : AggregateRoot
    {
        [MaxLength(100)]
        public string RoleName { get; private set; } = null;

        /// <summary>
        /// Backing list for the links; callers only get copies through RoleProperties, so changes
        /// have to go through AddRoleProperty and RemoveRoleProperty.
        /// </summary>
        private readonly List<RoleProperty> roleProperties = new();

        /// <summary>
        /// Private, so new roles come from Factory.Create. roleName.Trim() throws on null, which is
        /// why the factory rejects blank names before calling this.
        /// </summary>
        private Role(Id roleId, Id clusterId, string roleName, bool isActive)
        {
            ClusterId = clusterId;
            RoleId = roleId;
            RoleName = roleName.Trim();
            IsActive = isActive;
        }
        public Id RoleId { get; private set; }
        public Id ClusterId { get; private set; }

        [MaxLength(100)]
        public string RoleNameAlternate { get; private set; }
        [MaxLength(250)]
        public string Description { get; private set; }
        [MaxLength(200)]
        public string MenuRights { get; private set; }
        public bool IsActive { get; private set; }
        /// <summary>
        /// Builds a new list on every read, so changes made to the returned list never reach the
        /// role.
        /// </summary>
        public virtual IReadOnlyList<RoleProperty> RoleProperties => roleProperties.ToList();

        public Result<RoleProperty, Error> AddRoleProperty(Id propertyId)
        {
            // Duplicates are found by PropertyId alone; a second add for the same property returns
            // ValueAlreadyExist keyed as "propertyId - RoleId".
            if (roleProperties.Any(rp => rp.PropertyId == propertyId))
                return Error.ValueAlreadyExist("RoleProperty", $"{propertyId} - {RoleId}");

            // The link takes this role's RoleId; if the factory fails, its error is passed back
            // and the list is left untouched.
            var r = RoleProperty.Factory.Create(RoleId, propertyId);
            if (r.IsFailure)
                return r.Error;

            roleProperties.Add(r.Value);

            return r.Value;
        }

        public Result<bool, Error> RemoveRoleProperty(Id rolePropertyId)
        {
            // The argument is compared with PropertyId, so callers pass the same property id they
            // gave AddRoleProperty; because AddRoleProperty rejects duplicates, SingleOrDefault
            // finds at most one match.
            var roleProperty = RoleProperties.SingleOrDefault(rp => rp.PropertyId == rolePropertyId);

            if (roleProperty is null)
                return Error.NotFound("RoleProperty", "RoleProperty", $"{rolePropertyId} - {RoleId}");

            // The link's admin units and then its user roles are cleared before it is dropped from
            // the list.
            roleProperty.ClearRoleAdminUnits();

            roleProperty.ClearUserRoles();

            roleProperties.Remove(roleProperty);

            return true;
        }

        public Result<bool, Error> UpdateMainInfo(string roleName, string roleNameAlternate, string description, string menuRights, bool useAlternateNames)
        {
            // Same checks as Factory.Create; both failures report the "RoleName" field.
            if (string.IsNullOrWhiteSpace(roleName))
                return Error.ValueRequired("RoleName", "RoleName");

            if (useAlternateNames && string.IsNullOrWhiteSpace(roleNameAlternate))
                return Error.ValueRequired("RoleName", "RoleName");

            RoleName = roleName.Trim();

            // When alternate names are off, the existing RoleNameAlternate is kept as it is.
            if (useAlternateNames)
                RoleNameAlternate = roleNameAlternate.Trim();

            Description = string.IsNullOrWhiteSpace(description) ? null : description.Trim();

            // A blank value becomes 200 '0' characters, matching MaxLength(200); any other value
            // is stored as given, without the digit check that updateMenuRights applies.
            var defaultMenuRights = "0".PadRight(200, '0');
            MenuRights = string.IsNullOrWhiteSpace(menuRights) ? defaultMenuRights : menuRights;

            return true;
        }

        public Result<bool, Error> updateMenuRights(string menuRights)
        {
            // Every character must pass char.IsDigit, and an empty string passes because All is
            // true on an empty sequence.
            if (!menuRights.All(char.IsDigit))
                return RoleMenuRightsValuesMustBeDigits();

            MenuRights = menuRights;

            return true;
        }


        public void Activate()
        {
            IsActive = true;
        }

        public void Deactivate()
        {
            IsActive = false;
        }


        //Errors
        public static Error RoleMenuRightsValuesMustBeDigits()
        {
            return new Error("Role", "Role menu rights values must be between 0 and 9");
        }

        public static class Factory
        {
            /// <summary>
            /// Fails when roleName is blank, or when useAlternateNames is true and
            /// roleNameAlternate is blank. Otherwise it trims the names, stores a blank description
            /// as null (so "  x " becomes "x"), and sets blank menu rights to 200 zeros.
            /// </summary>
            public static Result<Role, Error> Create(Id roleId, Id clusterId, string roleName, string roleNameAlternate, string description, string menuRights, bool isActive, bool useAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(roleName))
                    return Error.ValueRequired("RoleName", "RoleName");

                if (useAlternateNames && string.IsNullOrWhiteSpace(roleNameAlternate))
                    return Error.ValueRequired("RoleName", "RoleName");


                var role = new Role(roleId, clusterId, roleName.Trim(), isActive); ;

                if (useAlternateNames)
                    role.RoleNameAlternate = roleNameAlternate.Trim();

                role.Description = string.IsNullOrWhiteSpace(description) ? null : description.Trim();

                var defaultMenuRights = "0".PadRight(200, '0');
                role.MenuRights = string.IsNullOrWhiteSpace(menuRights) ? defaultMenuRights : menuRights;

                return role;
            }
        }
    }
}
