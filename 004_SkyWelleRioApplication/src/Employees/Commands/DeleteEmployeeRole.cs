/*
 * Revokes an employee's user-role assignment on one property of a role, returning a boolean
 * success or an error. The Handler first reads the cluster preferences, then CanHandle checks that
 * the employee, the target property and the role (within the cluster) exist, and that a non-admin
 * caller has an active role on the target property. Only after those checks pass does it load the
 * role with its role properties, find the employee's user role on the target property and call
 * RevokeUserRole on that role property. Every failure comes back as an Error value in the Result.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Roles.Specifications;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Employees.Commands;

public static class DeleteEmployeeRole
{
    /// <summary>
    /// Built only through Create, since the constructor is private; RoleInfo names the role and
    /// property to revoke from, while EmployeePropertyId plus EmployeeNumber identify the employee.
    /// </summary>
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(Id employeePropertyId, string employeeNumber, Id loggedInUserId, bool displayAlternateNames, EmployeeRoleInfo employeeRoleInfo)
        {
            EmployeePropertyId = employeePropertyId;
            EmployeeNumber = employeeNumber;
            LoggedInUserId = loggedInUserId;
            DisplayAlternateNames = displayAlternateNames;
            RoleInfo = employeeRoleInfo;
        }
        public Id LoggedInUserId { get; set; }
        public Id EmployeePropertyId { get; set; }
        public bool DisplayAlternateNames { get; set; }
        public string EmployeeNumber { get; set; }
        public EmployeeRoleInfo RoleInfo { get; set; } 

        public static Command Create(Id employeePropertyId, string employeeNumber, Id loggedInUserId, bool displayAlternateNames, EmployeeRoleInfo employeeRoleInfo) 
        {
            return new Command(employeePropertyId, employeeNumber, loggedInUserId, displayAlternateNames, employeeRoleInfo);
        }

        /// <summary>
        /// Pairs the target property with the role; PropertyId here selects the RoleProperty,
        /// separate from the employee's own EmployeePropertyId.
        /// </summary>
        public class EmployeeRoleInfo
        {
            public EmployeeRoleInfo(Id propertyId, Id roleId)
            {
                PropertyId = propertyId;
                RoleId = roleId;
            }
            public Id PropertyId { get; set; }
            public Id RoleId { get; set; }
        }
    }
    /// <summary>
    /// All lookups go through the read-only repositories except the role, which comes from
    /// _roleRepo.
    /// </summary>
    public sealed class Handler(IRepository<Role> roleRepo, IReadOnlyRepository<Role> roleReadRepo, IReadOnlyRepository<Property> propertyReadRepo, IReadOnlyRepository<RoleProperty> rolePropertyReadRepo, IReadOnlyRepository<Employee> employeeReadRepo, IReadOnlyRepository<User> userReadRepo, IReadOnlyRepository<UserRole> userRoleReadRepo, GetClusterPreferences getClusterPreferences) : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<Role> _roleRepo = roleRepo;
        private readonly IReadOnlyRepository<Role> _roleReadRepo = roleReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo = propertyReadRepo;
        private readonly IReadOnlyRepository<RoleProperty> _rolePropertyReadRepo = rolePropertyReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo = employeeReadRepo;
        private readonly IReadOnlyRepository<User> _userReadRepo = userReadRepo;
        private readonly IReadOnlyRepository<UserRole> _userRoleReadRepo = userRoleReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences = getClusterPreferences;
        /// <summary>
        /// Runs synchronously and wraps each outcome in a completed Task.
        /// </summary>
        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            var clusterPreferences = _getClusterPreferences.GetData();

            if (clusterPreferences.IsFailure)
                return Task.FromResult((Result<bool, Error>)clusterPreferences.Error);
            var clusterId = clusterPreferences.Value.ClusterId;
            // Alternate property names are used only when the cluster enables them and the caller
            // asks for them; either flag being false gives the standard name.
            var useAlternateNames = clusterPreferences.Value.UseAlternateNames && command.DisplayAlternateNames;

            // The existence and permission checks run before any role data is loaded, and the
            // first failing check decides the error.
            var canResult = CanHandle(command, clusterId, useAlternateNames);
            if (canResult.IsFailure)
                return Task.FromResult((Result<bool, Error>)canResult.Error);

            // The specification also loads RoleProperties, which the next step filters; CanHandle
            // has already confirmed a role with this id in the cluster.
            var role = _roleRepo.Find(new RolePKSpecificationWithRoleProperties(command.RoleInfo.RoleId)).TryFirst();

            var existingRoleProperty = role.Value.RoleProperties.Where(p => p.PropertyId == command.RoleInfo.PropertyId).TryFirst();
            // The not-found message carries the employee's property id and number, not the role or
            // target property.
            if (existingRoleProperty.HasNoValue)
                return Task.FromResult((Result<bool, Error>)Error.NotFound(nameof(RoleProperty), nameof(RoleProperty), $"{command.EmployeePropertyId} - {command.EmployeeNumber}"));

            // The employee is read again here to get its UserId, using the same property and
            // number filter that CanHandle tested with Any.
            var employee = _employeeReadRepo.GetAll().Where(e =>
            e.PropertyId == command.EmployeePropertyId
            && e.EmployeeNumber == command.EmployeeNumber).TryFirst();

            // Matches on the employee's UserId within the role property's UserRoles, so the
            // revocation is limited to the requested role and property pair.
            var userRole = existingRoleProperty.Value.UserRoles.Where(u => u.UserId == employee.Value.UserId).TryFirst();
            if (userRole.HasNoValue)
                return Task.FromResult((Result<bool, Error>)Error.NotFound(nameof(UserRole), nameof(UserRole), $"{employee.Value.UserId} - {command.RoleInfo.RoleId} - {command.RoleInfo.PropertyId}"));


            // The role property itself decides whether the revocation is allowed; a failure from
            // it is passed back unchanged.
            var revokeResult = existingRoleProperty.Value.RevokeUserRole(employee.Value.UserId);

            if (revokeResult.IsFailure)
                return Task.FromResult((Result<bool, Error>)revokeResult.Error);

            return Task.FromResult((Result<bool, Error>)true);
        }

        /// <summary>
        /// Returns true or the first NotFound or permission error, checking in this order:
        /// employee, property, role in the cluster, then caller rights.
        /// </summary>
        private Result<bool, Error> CanHandle(Command command, Id clusterId, bool useAlternateNames)
        {
            var employeeExists = _employeeReadRepo.GetAll().Any(e =>
            e.PropertyId == command.EmployeePropertyId
            && e.EmployeeNumber == command.EmployeeNumber);
            if (!employeeExists)
                return Error.NotFound(nameof(Employee), nameof(Employee), $"{command.EmployeePropertyId} - {command.EmployeeNumber}");
            var propertyExists = _propertyReadRepo.GetAll().Any(p => p.PropertyId == command.RoleInfo.PropertyId);
            if (!propertyExists)
                return Error.NotFound(nameof(Property), nameof(Property), $"{command.RoleInfo.PropertyId}");
            var roleExists = _roleReadRepo.GetAll().Any(r => r.ClusterId == clusterId
            && r.RoleId == command.RoleInfo.RoleId);
            if (!roleExists)
                return Error.NotFound(nameof(Role), nameof(Role), $"{command.RoleInfo.RoleId}");
            //Check if Logged in User is NotAdmin
            var loggedInUserInfo = _userReadRepo.GetAll().Where(u => u.UserId == command.LoggedInUserId).TryFirst();
            // Only a user found with the admin type skips the site check; an unknown logged-in
            // user id is restricted like a non-admin.
            if (loggedInUserInfo.HasNoValue || loggedInUserInfo.Value.UserTypeId != UserType.Admin)
            {
                // Today's date decides which of the caller's role assignments still count as
                // current.
                var today = DateOnly.FromDateTime(DateTime.Today);
                // Collects the distinct property ids where the caller holds a current assignment:
                // the joined role must be active and the period either has no end date or ends
                // today or later.
                var userRoleIds = _userRoleReadRepo.GetAll()
                    .Join(_roleReadRepo.GetAll(), userRole => userRole.RoleId, role => role.RoleId, (userRole, role) => new { userRole, role })
                    .Where(x => x.userRole.UserId == command.LoggedInUserId
                    && (x.role.IsActive == true)
                    && (x.userRole.DatePeriod.EndDate.HasValue == false || x.userRole.DatePeriod.EndDate >= today))
                    .Select(x => new { x.userRole.PropertyId }).Distinct().ToList();

                // For example, a caller with current assignments on properties A and B who targets
                // property C gets showOnlyOwnProperty true and is refused.
                var showOnlyOwnProperty = userRoleIds.Any(p => p.PropertyId == command.RoleInfo.PropertyId) == false;

                if (showOnlyOwnProperty)
                {
                    // The refusal is returned only when the property record is found, so its name
                    // can go in the message.
                    var propertyInfo = _propertyReadRepo.Find(new PropertyPKSpecification(command.RoleInfo.PropertyId)).TryFirst();
                    if (propertyInfo.HasValue)
                    {
                        // Falls back to PropertyName when alternate names are off or
                        // PropertyNameAlternate is blank.
                        var propertyName = useAlternateNames && !string.IsNullOrWhiteSpace(propertyInfo.Value.PropertyNameAlternate) ? propertyInfo.Value.PropertyNameAlternate : propertyInfo.Value.PropertyName;
                        return UserRole.UserCannotRevokeRole(propertyName);
                    }
                }
            }

            // Reached by admins, by callers holding a current role on the target property, or when
            // the property lookup above finds nothing.
            return true;
        }
    }
}
