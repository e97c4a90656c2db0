/*
 * Assigns a role on a property to a user for a nullable date period, with references to the
 * RoleProperty and the User. Factory.Create rejects start dates before today, while UpdateMainInfo
 * replaces the period without that check. Static methods build the date and permission errors,
 * several of which put a role or property name into a {0} placeholder.
 */
using CSharpFunctionalExtensions;
using Entity = Sky.NetCore.Model.Entity;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Users;

public class UserRole : Entity
{
    private UserRole()
    {
    }
    public UserRole(Id userId, Id roleId, Id propertyId, NullableDatePeriod datePeriod)
    {
        UserId = userId;
        PropertyId = propertyId;
        RoleId = roleId;
        DatePeriod = datePeriod;
    }

    public Id UserId { get; private set; }
    public virtual Roles.RoleProperty RoleProperty { get; private set; } = null!;
    public virtual User User { get; private set; } = null!;

    public Id RoleId { get; private set; }

    public Id PropertyId { get; private set; }

    public NullableDatePeriod DatePeriod { get; private set; }

    /// <summary>
    /// Replaces the period without the past-date check done in Factory.Create and always returns
    /// success.
    /// </summary>
    public Result<bool, Error> UpdateMainInfo(NullableDatePeriod datePeriod)
    {
        DatePeriod = datePeriod;

        return true;
    }

    /// <summary>
    /// The caller supplies the whole message; Factory.Create passes one that names the date and the
    /// user id.
    /// </summary>
    public static Error InvalidStartDate(string invalidDates)
    {
        return new Error("RoleProperty", invalidDates);
    }

    public static Error StartDateInThePast()
    {
        return new Error("RoleProperty", "Start date must be greater than or equal now");
    }

    /// <summary>
    /// Overload that puts the role name into the {0} placeholder.
    /// </summary>
    public static Error StartDateInThePast(string roleName)
    {
        return new Error("RoleProperty", "Start date must be greater than or equal to now for role: {0}", [new ExceptionKeyword(roleName)]);
    }

    public static Error EndDateInThePast()
    {
        return new Error("RoleProperty", "End date must be greater than or equal to today");
    }

    /// <summary>
    /// Overload that puts the role name into the {0} placeholder.
    /// </summary>
    public static Error EndDateInThePast(string roleName)
    {
        return new Error("RoleProperty", "End date must be greater than or equal to today for role: {0}", [new ExceptionKeyword(roleName)]);
    }

    public static Error UserCannotAddRole(string propertyName)
    {
        return new Error("Role", "User has no permission to add role for property: {0}", [new ExceptionKeyword(propertyName)]);
    }

    public static Error UserCannotUpdateRole(string propertyName)
    {
        return new Error("Role", "User has no permission to update role for property: {0}", [new ExceptionKeyword(propertyName)]);
    }

    public static Error UserCannotRevokeRole(string propertyName)
    {
        return new Error("Role", "User has no permission to revoke role for property: {0}", [new ExceptionKeyword(propertyName)]);
    }

    public static Error UserRoleAlreadyExists()
    {
        return new Error("UserRole", "Role already exists");
    }



    public static class Factory
    {
        /// <summary>
        /// Compares against DateTime.Today as a DateOnly, so today passes and yesterday fails; if
        /// StartDate is a nullable DateOnly holding null, the lifted comparison is false and the
        /// period passes. The end date is not checked here.
        /// </summary>
        public static Result<UserRole, Error> Create(Id userId, Id roleId, Id propertyId, NullableDatePeriod datePeriod)
        {
            // check start date to not be in the past
            if (datePeriod.StartDate < DateOnly.FromDateTime(DateTime.Today))
                return InvalidStartDate($"The following date {datePeriod.StartDate} can't be in the past for the user ID: {userId}");

            return new UserRole(userId, roleId, propertyId, datePeriod);
        }
    }
}
