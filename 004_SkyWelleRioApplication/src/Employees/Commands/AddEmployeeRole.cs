/*
 * Assigns a role at a property to an employee's user for a date range, as a command plus a MediatR
 * handler. The caller builds a Command through Create, carrying the employee's property and
 * number, the requesting user, a display flag and an EmployeeRoleInfo. Handle reads the cluster
 * preferences, builds the date period, then runs CanHandle. CanHandle checks that the employee,
 * property and in-cluster role exist, that the dates are not in the past, and that a non-admin
 * requester holds a current role at the target property. Only then does Handle load the role with
 * its role properties, reject inactive roles and duplicate assignments, and call AddUserRole.
 */
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Roles.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.Extensions.Localization;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Users;
using DateTime = System.DateTime;

namespace Sky.WelleRio.Application.Employees.Commands;

public static class AddEmployeeRole
{
    /// <summary>
    /// Request data for one role assignment. The constructor is private, so callers create
    /// instances through Create.
    /// </summary>
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        public Id? LoggedInUserId { get; set; } = null!;
        public Id? EmployeePropertyId { get; set; } = null!;
        public EmployeeRoleInfo? RoleInfo { get; set; } = null!;

        private Command(Id employeePropertyId, string employeeNumber, Id loggedInUserId, bool displayAlternateNames,
            EmployeeRoleInfo employeeRoleInfo)
        {
            EmployeePropertyId = employeePropertyId;
            EmployeeNumber = employeeNumber;
            RoleInfo = employeeRoleInfo;
            LoggedInUserId = loggedInUserId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public bool DisplayAlternateNames { get; set; }

        public string? EmployeeNumber { get; set; } = null!;

        public static Command Create(Id employeePropertyId, string employeeNumber, Id loggedInUserId, bool displayAlternateNames,
            EmployeeRoleInfo employeeRoleInfo)
        {
            return new Command(employeePropertyId, employeeNumber, loggedInUserId, displayAlternateNames, employeeRoleInfo);
        }

        /// <summary>
        /// Target of the assignment: the role, the property it applies at, a StartDate and an
        /// EndDate that may be null.
        /// </summary>
        public class EmployeeRoleInfo
        {
            public EmployeeRoleInfo(Id propertyId, Id roleId, DateOnly startDate, DateOnly? endDate)
            {
                PropertyId = propertyId;
                RoleId = roleId;
                StartDate = startDate;
                EndDate = endDate;
            }

            public Id PropertyId { get; set; } = null!;
            public Id RoleId { get; set; } = null!;

            public DateOnly StartDate { get; set; }
            public DateOnly? EndDate { get; set; }
        }
    }

    /// <summary>
    /// Handles the command when it is dispatched inside a CommandEnvelope. The read-only
    /// repositories serve the validation queries, and the writable role repository supplies the
    /// role aggregate that receives the new user role.
    /// </summary>
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<Role> _roleRepo;
        private readonly IReadOnlyRepository<Role> _roleReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<RoleProperty> _rolePropertyReadRepo;
        private readonly IReadOnlyRepository<UserRole> _userRoleReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<User> _userReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IRepository<Role> roleRepo, IReadOnlyRepository<Role> roleReadRepo, 
            IReadOnlyRepository<Property> propertyReadRepo,
            IReadOnlyRepository<RoleProperty> rolePropertyReadRepo, 
            IReadOnlyRepository<Employee> employeeReadRepo, IReadOnlyRepository<User> userReadRepo,
            IReadOnlyRepository<UserRole> userRoleReadRepo, 
            GetClusterPreferences getClusterPreferences)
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

        /// <summary>
        /// Runs synchronously and wraps each outcome in a completed task. The checks run in order
        /// (preferences, date period, CanHandle, inactive role, missing role property, duplicate
        /// assignment, AddUserRole), and the first failure is returned so later steps are skipped.
        /// </summary>
        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // The preferences supply the cluster that scopes the role check in CanHandle and the
            // cluster's alternate-name setting; if they cannot be read, the command stops here.
            var preferences = _getClusterPreferences.GetData();

            if (preferences.IsFailure) return Task.FromResult<Result<bool, Error>>(preferences.Error);

            var clusterId = preferences.Value.ClusterId;
            // Alternate names are used only when the cluster enables them and the caller also asks
            // for them. This flag affects only the property name shown in the UserCannotAddRole
            // error.
            var useAlternateNames = preferences.Value.UseAlternateNames && command.DisplayAlternateNames;


            // Built before CanHandle, so an invalid start and end pair fails with the date
            // period's own error before any repository is queried.
            var datePeriod = NullableDatePeriod.Create(command.RoleInfo!.StartDate, command.RoleInfo.EndDate);

            if (datePeriod.IsFailure)
                return Task.FromResult<Result<bool, Error>>(datePeriod.Error);

            Result<bool, Error> canHandle =
                CanHandle(command, clusterId, useAlternateNames);

            if (canHandle.IsFailure)
                return Task.FromResult<Result<bool, Error>>(canHandle.Error);

            // CanHandle has already confirmed that an employee with this property and number
            // exists, which is what lets employee.Value be read below.
            var employee = _employeeReadRepo.GetAll().Where(e =>
                e.PropertyId == command.EmployeePropertyId && 
                e.EmployeeNumber == command.EmployeeNumber).TryFirst();

            // Loaded with its role properties included so the new user role can be added to this
            // aggregate. CanHandle has already checked that this role id exists within the
            // cluster.
            var role = _roleRepo.Find(new RolePKSpecificationWithRoleProperties(command.RoleInfo!.RoleId!)).TryFirst();

            // An inactive role cannot receive new assignments; the error names the role id.
            if(!role.Value.IsActive)
                return Task.FromResult<Result<bool, Error>>(Error.InactiveEntity("Role", $"{command.RoleInfo.RoleId}"));

            // The role must be offered at the requested property; a role without a RoleProperty
            // for that property yields NotFound.
            var roleProperty = role.Value.RoleProperties
                .Where(p => p.PropertyId == command.RoleInfo.PropertyId)
                .TryFirst();

            if (roleProperty.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound("RoleProperty", "RoleProperty", $"{command.EmployeePropertyId} - {command.EmployeeNumber}"));

            // Matches on user id alone and ignores the dates of the existing assignment, so a
            // second period for the same user at this role property is rejected.
            var userAlreadyHasRole =
                roleProperty.Value.UserRoles.Where(u => u.UserId == employee.Value.UserId).TryFirst();

            if (userAlreadyHasRole.HasValue)
                return Task.FromResult<Result<bool, Error>>(UserRole.UserRoleAlreadyExists());

            // The domain method receives the employee's user id and the validated period, and it
            // can still refuse the assignment with its own error.
            var result = roleProperty.Value.AddUserRole(employee.Value.UserId!, datePeriod.Value);

            if (result.IsFailure)
                return Task.FromResult<Result<bool, Error>>(result.Error);

            return Task.FromResult<Result<bool, Error>>(true);
        }
        
        /// <summary>
        /// Runs the checks in order and returns the first failing error; true means the request may
        /// proceed. Only the role lookup is limited to the cluster, while the employee and property
        /// lookups are not.
        /// </summary>
        private Result<bool, Error> CanHandle(Command command, Id clusterId, bool useAlternateNames)
        {
            var employeeExist = _employeeReadRepo.GetAll()
                .Where(e => e.PropertyId == command.EmployeePropertyId && 
                            e.EmployeeNumber == command.EmployeeNumber)
                .Any();

            if (!employeeExist)
                return Error.NotFound("Employee", "Employee", $"{command.EmployeePropertyId} - {command.EmployeeNumber}");

            var propertyExist = _propertyReadRepo.GetAll()
                .Where(p => p.PropertyId == command.RoleInfo!.PropertyId)
                .Any();

            if (!propertyExist)
                return Error.NotFound("Property", "Property", $"{command.RoleInfo!.PropertyId}");

            // Requiring ClusterId to match the preferences limits assignments to roles of that
            // cluster.
            var roleExist = _roleReadRepo.GetAll()
                .Where(r => r.ClusterId == clusterId && 
                            r.RoleId == command.RoleInfo!.RoleId)
                .Any();

            if (!roleExist)
                return Error.NotFound("Role", "Role", $"{command.RoleInfo!.RoleId}");

            // Compared with today's local date, a start date of today passes and a start date of
            // yesterday fails.
            if (command.RoleInfo!.StartDate < DateOnly.FromDateTime(DateTime.Today))
                return UserRole.StartDateInThePast();

            var today = DateOnly.FromDateTime(DateTime.Today);

            // When EndDate is null the lifted comparison is false, so a missing end date passes.
            // An end date equal to today also passes because the test is strict.
            if (command.RoleInfo.EndDate < today)
                return UserRole.EndDateInThePast();

            // The requester is looked up by LoggedInUserId. A user who is not found is treated
            // like a non-admin rather than as an error.
            var user = _userReadRepo.GetAll()
                .Where(u => u.UserId == command.LoggedInUserId).TryFirst();

            // Requester rights are checked unless the logged-in user is found and is an Admin.
            // Admins may add roles at any property.
            if (!user.HasValue || user.Value.UserTypeId != UserType.Admin)
            {
                // Collects the distinct properties where the requester holds a user role whose
                // role is active and whose period has no end date or ends today or later. For
                // example, an active open role at property A and a role at B that ended yesterday
                // give only A, so a request for B is refused.
                var existingRoles = _userRoleReadRepo.GetAll().Join(
                        _roleReadRepo.GetAll(),
                        userRole => userRole.RoleId,
                        role => role.RoleId,
                        (userRole, role) => new { userRole, role })
                    .Where(ur => ur.userRole.UserId == command.LoggedInUserId &&
                                 ur.role.IsActive && 
                                 (!ur.userRole.DatePeriod.EndDate.HasValue || ur.userRole.DatePeriod.EndDate >= today))
                    .Select(ur => new { ur.userRole.PropertyId })
                    .Distinct()
                    .ToList();

                // When the target property is not in that set, the request is refused with the
                // property's name in the message.
                if (!existingRoles.Any(p => p.PropertyId == command.RoleInfo.PropertyId))
                {
                    var property = _propertyReadRepo
                        .Find(new PropertyPKSpecification(command.RoleInfo.PropertyId!))
                        .TryFirst();

                    if(property.HasValue)
                    {
                        // The alternate name is shown only when alternate names are in use and the
                        // property's alternate is not blank; otherwise PropertyName is used.
                        var propertyName = useAlternateNames && !string.IsNullOrWhiteSpace(property.Value.PropertyNameAlternate) 
                            ? property.Value.PropertyNameAlternate
                            : property.Value.PropertyName;

                        return UserRole.UserCannotAddRole(propertyName);
                    }
                }
            }

            // Reached when every check passes, including for admins, who skip the property-rights
            // check.
            return true;
        }
    }
}
