/*
 * Changes the end date of an employee's existing user-role assignment at one property. A caller
 * builds a Command through Create and dispatches it in a CommandEnvelope to Handler.Handle. Handle
 * reads the cluster preferences and runs CanHandle for existence and permission checks. It then
 * loads the employee and the role with its role properties, finds the matching UserRole, and gives
 * it a new date period that keeps the old start date and takes the requested end date. Each
 * checked failure comes back as an Error inside an already completed Task rather than as an
 * exception.
 */
using CSharpFunctionalExtensions;

using MediatR;

using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Employees;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.Roles.Specifications;
using System.Linq.Expressions;
using Sky.WelleRio.Domain.Clusters;

namespace Sky.WelleRio.Application.Employees.Commands;

public static class UpdateEmployeeRole
{
    /// <summary>
    /// The constructor is private, so Create is the only way to build a command. The employee is
    /// identified by EmployeePropertyId plus EmployeeNumber, and RoleInfo names the assignment to
    /// change.
    /// </summary>
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(Id employeePropertyId, string employeeNumber, Id loggedInUserId, bool displayAlternateNames, EmployeeRoleInfo employeeRoleInfo)
        {
            EmployeePropertyId = employeePropertyId;
            EmployeeNumber = employeeNumber;
            RoleInfo = employeeRoleInfo;
            LoggedInUserId = loggedInUserId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id LoggedInUserId { get; set; } = null!;
        public Id EmployeePropertyId { get; set; } = null!;
        public bool DisplayAlternateNames { get; set; }
        public string EmployeeNumber { get; set; } = null!;
        public EmployeeRoleInfo RoleInfo { get; set; } = null!;

        public static Command Create(Id employeePropertyId, string employeeNumber, Id loggedInUserId, bool displayAlternateNames, EmployeeRoleInfo employeeRoleInfo)
        {
            return new Command(employeePropertyId, employeeNumber, loggedInUserId, displayAlternateNames, employeeRoleInfo);
        }


        /// <summary>
        /// Identifies the role assignment by property and role. A null EndDate skips the past-date
        /// check in CanHandle.
        /// </summary>
        public class EmployeeRoleInfo
        {
            public EmployeeRoleInfo(Id propertyId, Id roleId, DateOnly? endDate)
            {
                PropertyId = propertyId;
                RoleId = roleId;
                EndDate = endDate;
            }

            public Id PropertyId { get; set; } = null!;
            public Id RoleId { get; set; } = null!;
            public DateOnly? EndDate { get; set; }
        }
    }

    /// <summary>
    /// Roles are loaded through the writable repository so the UserRole changed below comes from
    /// it. Every other lookup uses a read-only repository.
    /// </summary>
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<Role> _roleRepo;
        private readonly IReadOnlyRepository<Role> _roleReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<RoleProperty> _rolePropertyReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<User> _userReadRepo;
        private readonly IReadOnlyRepository<UserRole> _userRoleReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IRepository<Role> roleRepo, IReadOnlyRepository<Role> roleReadRepo, IReadOnlyRepository<Property> propertyReadRepo, IReadOnlyRepository<RoleProperty> rolePropertyReadRepo, IReadOnlyRepository<Employee> employeeReadRepo, IReadOnlyRepository<User> userReadRepo, IReadOnlyRepository<UserRole> userRoleReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _roleRepo = roleRepo;
            _roleReadRepo = roleReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _rolePropertyReadRepo = rolePropertyReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _userReadRepo = userReadRepo;
            _userRoleReadRepo = userRoleReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request,
            CancellationToken cancellationToken)
        {
            Command command = request.Command;

            // The preferences supply the cluster that scopes the role check and decide whether
            // alternate property names may be shown.
            Result<ClusterPreferences, Error> preferencesResult = _getClusterPreferences.GetData();
            if(preferencesResult.IsFailure)
                return Task.FromResult<Result<bool, Error>>(preferencesResult.Error);

            Id clusterId = preferencesResult.Value.ClusterId;
            // Alternate names are used only when both the cluster and the caller want them. For
            // example, a cluster value of true with a command value of false gives false.
            bool useAlternateNames = preferencesResult.Value.UseAlternateNames && command.DisplayAlternateNames;

            // All existence and permission checks run before any entity is loaded for the update.
            Result<bool, Error> canHandleResult = CanHandle(command, clusterId, useAlternateNames);
            if(canHandleResult.IsFailure)
                return Task.FromResult<Result<bool, Error>>(canHandleResult.Error);

            // The employee is read again by the same composite key that CanHandle has just
            // confirmed exists.
            Maybe<Employee> employee = _employeeReadRepo.GetAll().Where(e => e.PropertyId == command.EmployeePropertyId && e.EmployeeNumber == command.EmployeeNumber).TryFirst();

            // The specification brings the RoleProperties with the role, so the navigation below
            // can be searched in memory.
            Maybe<Role> role = _roleRepo.Find(new RolePKSpecificationWithRoleProperties(command.RoleInfo.RoleId)).TryFirst();
            if(!role.Value.IsActive)
                return Task.FromResult<Result<bool, Error>>(Error.InactiveEntity("Role", $"{command.RoleInfo.RoleId}"));
            
            // Selects the role's link to the target property. The role may be linked to several
            // properties.
            Maybe<RoleProperty> roleProperty = role.Value.RoleProperties.Where(p => p.PropertyId == command.RoleInfo.PropertyId).TryFirst();
            if(roleProperty.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound("RoleProperty", "RoleProperty", $"{command.EmployeePropertyId} - {command.EmployeeNumber}"));
            
            // The assignment is matched by the user account behind the employee, not by the
            // employee record itself.
            Maybe<UserRole> userRole = roleProperty.Value.UserRoles.Where(u => u.UserId == employee.Value.UserId).TryFirst();
            if (userRole.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound("UserRole", "UserRole", $"{employee.Value.UserId} - {command.RoleInfo.RoleId} - {command.RoleInfo.PropertyId}"));

            // Only the end date changes, and the existing start date is carried over. If Create
            // rejects the pair, its error is returned unchanged.
            Result<NullableDatePeriod, Error> datePeriodResult = NullableDatePeriod.Create(userRole.Value.DatePeriod.StartDate, command.RoleInfo.EndDate);
            if(datePeriodResult.IsFailure)
                return Task.FromResult<Result<bool, Error>>(datePeriodResult.Error);

            Result<bool, Error> updatedMainInfo = userRole.Value.UpdateMainInfo(datePeriodResult.Value);
            if (updatedMainInfo.IsFailure)
                return Task.FromResult<Result<bool, Error>>(updatedMainInfo.Error);

            return Task.FromResult<Result<bool, Error>>(true);
        }

        /// <summary>
        /// Checks run in a fixed order: employee, property, role in the cluster, logged-in user,
        /// permission for non-admins, then the end date. The first failure is returned and the rest
        /// are skipped.
        /// </summary>
        private Result<bool, Error> CanHandle(Command command, Id clusterId, bool useAlternateNames)
        {
            bool employeeExists = _employeeReadRepo.GetAll().Any(e => e.PropertyId == command.EmployeePropertyId && e.EmployeeNumber == command.EmployeeNumber);
            if(!employeeExists)
                return Error.NotFound("Employee", "Employee", $"{command.EmployeePropertyId} - {command.EmployeeNumber}");

            bool propertyExists = _propertyReadRepo.GetAll().Any(p => p.PropertyId == command.RoleInfo.PropertyId);
            if (!propertyExists)
                return Error.NotFound("Property", "Property", $"{command.RoleInfo.PropertyId}");

            // The role must belong to the current cluster. A role id that exists only in another
            // cluster is reported as not found.
            bool roleExists = _roleReadRepo.GetAll().Any(r => r.ClusterId == clusterId && r.RoleId == command.RoleInfo.RoleId);
            if (!roleExists)
                return Error.NotFound("Role", "Role", $"{command.RoleInfo.RoleId}");

            Maybe<User> loggedInUser = _userReadRepo.GetAll().Where(u => u.UserId == command.LoggedInUserId).TryFirst();
            // DateTime.Today uses the local clock of the machine running this code.
            DateOnly today = DateOnly.FromDateTime(DateTime.Today);
            if (loggedInUser.HasNoValue)
                return Error.NotFound("User", "User", $"{command.LoggedInUserId}");

            // Admins skip the property permission check. Every other user type must pass it.
            if (loggedInUser.Value.UserTypeId != UserType.Admin.ID)
            {
                // A non-admin may act only if they hold an active role whose assignment is still
                // current today, at the target property. An end date equal to today still counts.
                // The distinct property ids are pulled into memory before the target is tested.
                bool userCanHandle = _userRoleReadRepo.GetAll()
                    .Join(_roleReadRepo.GetAll(), userRole => userRole.RoleId, role => role.RoleId, (userRole, role) => new {userRole, role})
                    .Where(x => x.userRole.UserId == command.LoggedInUserId
                        && x.role.IsActive
                        && (!x.userRole.DatePeriod.EndDate.HasValue || x.userRole.DatePeriod.EndDate >= today))
                    .Select(x => new {x.userRole.PropertyId})
                    .Distinct()
                    .ToList()
                    .Any(a => a.PropertyId == command.RoleInfo.PropertyId);

                if (!userCanHandle)
                {
                    // The error names the property when it can be found, so the message is
                    // readable.
                    Maybe<Property> propertyMaybe = _propertyReadRepo.Find(new PropertyPKSpecification(command.RoleInfo.PropertyId)).TryFirst();
                    if (propertyMaybe.HasValue)
                    {
                        // The alternate name is used only when it is enabled and not blank.
                        // Otherwise the regular name is used.
                        string propertyName = useAlternateNames && !string.IsNullOrWhiteSpace(propertyMaybe.Value.PropertyNameAlternate) ? propertyMaybe.Value.PropertyNameAlternate : propertyMaybe.Value.PropertyName;
                        return UserRole.UserCannotUpdateRole(propertyName);
                    }

                    // If the property cannot be found, its raw id goes into the message instead.
                    return UserRole.UserCannotUpdateRole($"{command.RoleInfo.PropertyId}");
                }
            }

            // An end date of today is accepted, and yesterday is rejected. For example, with today
            // at the 10th, an end date of the 9th fails here.
            if(command.RoleInfo.EndDate.HasValue && command.RoleInfo.EndDate < today)
                return UserRole.EndDateInThePast();

            // Reached only when every check passed. The true value carries no further meaning.
            return Result.Success<bool, Error>(true);
        }
    }
}
