using CSharpFunctionalExtensions;
using Entity = Sky.NetCore.Model.Entity;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Roles
{
    /// <summary>
    /// Represents a RoleProperty entity.
    /// <para></para>
    /// RoleProperty represents the relationship between a role and a property in the system. 
    /// Each RoleProperty instance contains the ID of a role and the ID of a property.
    /// </summary>
 
    public class RoleProperty : Entity
    {
        /// <summary>
        /// Role admin units.
        /// </summary>
        private readonly List<RoleAdminUnit> roleAdminUnits = new();

        /// <summary>
        /// User roles.
        /// </summary>
        private readonly List<UserRole> userRoles = new();


        /// <summary>
        /// Creates a new RoleProperty instance.
        /// </summary>
        /// <param name="roleId">The ID of the role.</param>
        /// <param name="propertyId">The ID of the property.</param>
        private RoleProperty(Id roleId, Id propertyId)
            : base() =>
            // assign
            (RoleId, PropertyId) = (roleId, propertyId);

        /// <summary>
        /// Gets the ID of the role.
        /// </summary>
        public Id RoleId { get; private set; }

        /// <summary>
        /// Gets the ID of the property.
        /// </summary>
        public Id PropertyId { get; private set; }

        /// <summary>
        /// Gets the list of admin units for the role in property.
        /// </summary>
        public virtual IReadOnlyList<RoleAdminUnit> RoleAdminUnits => roleAdminUnits.ToList();

        /// <summary>
        /// Gets the list of user roles for the role in property.
        /// </summary>
        public virtual IReadOnlyList<UserRole> UserRoles => userRoles.ToList();


        /// <summary>
        /// Adds a new admin unit to the role in property.
        /// </summary>
        /// <param name="AdminUnitId">The ID of the admin unit.</param>
        /// <returns>A result indicating success or failure with an error message.</returns>
        public Result<bool, Error> AddRoleAdminUnit(Id AdminUnitId)
        {
            // Duplicates are detected by admin unit ID only, because the role and property IDs are
            // fixed for this instance; the same admin unit cannot be linked twice.
            bool foundAuth = RoleAdminUnits.Any(rau => rau.AdminUnitId == AdminUnitId);
            if (foundAuth)
            {
                // The duplicate is reported as a returned error rather than thrown, and the list
                // is left unchanged.
                return Error.ValueAlreadyExist(nameof(RoleAdminUnit), $"{PropertyId} - {AdminUnitId}");
            }

            // The new link copies this instance's RoleId and PropertyId, so every entry in the
            // list shares them.
            RoleAdminUnit roleAdminUnit = new(RoleId, PropertyId, AdminUnitId);
            roleAdminUnits.Add(roleAdminUnit);

            return true;
        }


        /// <summary>
        /// Add a new user to the role in property.
        /// </summary>
        /// <param name="userId">The ID of the user.</param>
        /// <returns>A result indicating success or failure with an error message.</returns>
        public Result<bool, Error> AddUserRole(Id userId, NullableDatePeriod datePeriod)
        {
            // A user may hold this role in this property only once, whatever the date period; a
            // second period for the same user has to go through UpdateUserRole.
            bool foundauth = UserRoles.Any(rau => rau.UserId == userId);
            if (foundauth)
            {
                return Error.ValueAlreadyExist(nameof(UserRole), $"{PropertyId} - {userId}");
            }

            // Date period validation is left to the UserRole factory, and its error is passed back
            // unchanged.
            Result<UserRole, Error> userRoleresult = UserRole.Factory.Create(userId, RoleId, PropertyId, datePeriod);
            if (userRoleresult.IsFailure)
            {
                return userRoleresult.Error;
            }

            // The entry is added only after the factory succeeds, so a failed validation never
            // leaves a half-built user role in the list.
            userRoles.Add(userRoleresult.Value);

            return true;
        }


        /// <summary>
        /// Update user role of the role in property.
        /// </summary>
        /// <param name="userId">The ID of the user.</param>
        /// <returns>A result indicating success or failure with an error message.</returns>
        public Result<bool, Error> UpdateUserRole(Id userId, NullableDatePeriod datePeriod)
        {
            // UserRoles returns a copied list, but the entries in it are the same objects, so
            // updating the one found here changes the stored user role.
            UserRole? userRole = UserRoles.Where(ur => ur.UserId == userId).FirstOrDefault();

            if (userRole is null)
            {
                return Error.NotFound(nameof(UserRole), $"{PropertyId} - {userId}");
            }

            // On failure the error is returned as is; whether the user role was partly changed
            // depends on UpdateMainInfo.
            Result<bool, Error> result = userRole.UpdateMainInfo(datePeriod);

            if (result.IsFailure)
            {
                return result.Error;
            }

            return true;
        }

        /// <summary>
        /// Remove admin unit from the role in property.
        /// </summary>
        /// <param name="roleAdminUnitId">The ID of the admin unit to be removed.</param>
        /// <returns>A result indicating success or failure with an error message.</returns>
        public Result<bool, Error> RemoveRoleAdminUnit(Id roleAdminUnitId)
        {
            // The argument is matched against AdminUnitId, not against an ID of the link itself.
            // SingleOrDefault throws if more than one entry matches, which AddRoleAdminUnit
            // prevents.
            RoleAdminUnit? adminUnit = RoleAdminUnits.SingleOrDefault(rau => rau.AdminUnitId == roleAdminUnitId);
            if (adminUnit is null)
            {
                return Error.NotFound(nameof(RoleAdminUnit), nameof(RoleAdminUnit), $"{PropertyId} - {roleAdminUnitId}");
            }

            // The removal goes to the backing list, because RoleAdminUnits is a copy and removing
            // from it would have no effect.
            roleAdminUnits.Remove(adminUnit);

            return true;
        }


        /// <summary>
        /// Remove user from the role in property.
        /// </summary>
        /// <param name="userId">The ID of the user to be removed.</param>
        /// <returns>A result indicating success or failure with an error message.</returns>
        public Result<bool, Error> RevokeUserRole(Id userId)
        {
            // SingleOrDefault relies on the one-entry-per-user rule kept by AddUserRole; if there
            // were duplicates it would throw instead of returning an error.
            UserRole? userRole = UserRoles.SingleOrDefault(ur => ur.UserId == userId);
            if (userRole is null)
            {
                return Error.NotFound(nameof(UserRole), $"{PropertyId} - {userId}");
            }

            // The removal goes to the backing list, not to the copy returned by UserRoles.
            userRoles.Remove(userRole);

            return true;
        }

        /// <summary>
        /// Clears the list of role admin units.
        /// </summary>
        public void ClearRoleAdminUnits() => roleAdminUnits.Clear();

        /// <summary>
        /// Clears the list of users roels.
        /// </summary>
        public void ClearUserRoles() => userRoles.Clear();

        /// <summary>
        /// Returns an error when a role property admin unit is added more than once.
        /// </summary>
        /// <returns>An error indicating that the role property admin units are added more than once.</returns>
        public static Error RoleAdminUnitsMustBeUnique()
        {
            return new Error(nameof(RoleProperty), "Role property admin units must be unique");
        }

        /// <summary>
        ///  Returns an error when employee is added more than once.
        /// </summary>
        /// <returns>An error indicating that the role property employees are added more than once.</returns>
        public static Error EmployeeRolesMustBeUnique()
        {
            return new Error(nameof(RoleProperty), "Role property employees must be unique");
        }

        /// <summary>
        /// Factory class for creating RoleProperty instances.
        /// </summary>
        public static class Factory
        {
            /// <summary>
            /// Creates a new RoleProperty instance.
            /// </summary>
            /// <param name="roleId">The ID of the role.</param>
            /// <param name="propertyId">The ID of the property.</param>
            /// <returns>A result indicating the newly created RoleProperty instance.</returns>
            public static Result<RoleProperty, Error> Create(Id roleId, Id propertyId)
            {
                // There are no checks yet, so this always succeeds; the Result return type lets
                // callers handle it like the other factories.
                return new RoleProperty(roleId, propertyId);
            }
        }
    }
}
