/*
 * Adds a role assignment for an external user on one property. The static class pairs the Command,
 * which carries the role info, with the MediatR Handler that processes it. The handler reads the
 * cluster preferences and builds a date period, then runs CanHandle's checks. It then loads the
 * role with its role properties, finds the one for the requested property, rejects a user who
 * already holds it and calls AddUserRole. Result failures return early as an Error in a completed
 * Task, and success returns true.
 */
using CSharpFunctionalExtensions;
using MediatR;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Roles.Specifications;

namespace Sky.WelleRio.Application.ExternalUsers.Commands;
public static class AddExternalUserRole
{
    public sealed class Command :     Sky.NetCore.Model.Interfaces.ICommand<CSharpFunctionalExtensions.Result<bool, Sky.NetCore.Exception.Error>>
    {
        public NetCore.Model.ValueObjects.Id LoggedInUserId { get; set; } = null!;
        public ExternalUserRoleInfo RoleInfo { get; set; } = null!;
        /// <summary>
        /// With no access modifier this constructor is private, so instances are made only through
        /// Create.
        /// </summary>
        Command(Id externalUserId, Id loggedInUserId, bool displayAlternateNames, ExternalUserRoleInfo externalUserRoleInfo)
        {
            ExternalUserId = externalUserId;
            RoleInfo = externalUserRoleInfo;
            LoggedInUserId = loggedInUserId;
            DisplayAlternateNames = displayAlternateNames;
        }
        public Id ExternalUserId { get; set; }
        public bool DisplayAlternateNames { get; set; }
        public static Command Create(Id externalUserId, Id loggedInUserId, bool displayAlternateNames, ExternalUserRoleInfo externalUserRoleInfo)
        {
            return new(externalUserId, loggedInUserId, displayAlternateNames, externalUserRoleInfo);
        }


        /// <summary>
        /// EndDate may be null and is passed unchanged to NullableDatePeriod.Create and to the date
        /// checks in CanHandle.
        /// </summary>
        public class ExternalUserRoleInfo
        {
            public ExternalUserRoleInfo(Id propertyId, Id roleId, DateOnly startDate, DateOnly? endDate)
            {
                PropertyId = propertyId;
                RoleId = roleId;
                StartDate = startDate;
                EndDate = endDate;
            }
            public Id PropertyId { get; set; }
            public Id RoleId { get; set; }
            public DateOnly StartDate { get; set; }
            public DateOnly? EndDate { get; set; }
        }
    }

    /// <summary>
    /// The command arrives inside a CommandEnvelope. The work runs synchronously, and every outcome
    /// is wrapped with Task.FromResult.
    /// </summary>
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<Role> _roleRepo;
        private readonly IReadOnlyRepository<Role> _roleReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<RoleProperty> _rolePropertyReadRepo;
        private readonly IReadOnlyRepository<UserRole> _userRoleReadRepo;
        private readonly IReadOnlyRepository<User> _userReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(IRepository<Role> roleRepo, 
                       IReadOnlyRepository<Role> roleReadRepo,
                       IReadOnlyRepository<Property> propertyReadRepo,
                       IReadOnlyRepository<RoleProperty> rolePropertyReadRepo,
                       IReadOnlyRepository<User> userReadRepo, 
                       IReadOnlyRepository<UserRole> userRoleReadRepo,
                       GetClusterPreferences getClusterPreferences)
        {
            _roleRepo = roleRepo;
            _roleReadRepo = roleReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _rolePropertyReadRepo = rolePropertyReadRepo;
            _userReadRepo = userReadRepo;
            _userRoleReadRepo = userRoleReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            Command command = request.Command;

            // The cluster id scopes the role lookup in CanHandle, so a role from another cluster
            // is reported as not found.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure) return Task.FromResult((Result<bool, Error>)clusterPreferences.Error);
            Id clusterId = clusterPreferences.Value.ClusterId;
            // Alternate names apply only when both flags are set. If the cluster allows them but
            // the command passes false, the result is false and primary names are used.
            bool displayAlternateNames = clusterPreferences.Value.UseAlternateNames && command.DisplayAlternateNames;

            // The period is built before CanHandle runs, so an invalid start and end pair is
            // reported ahead of any not-found or permission error.
            var datePeriod = NullableDatePeriod.Create(command.RoleInfo.StartDate, command.RoleInfo.EndDate);
            if (datePeriod.IsFailure) return Task.FromResult((Result<bool, Error>)datePeriod.Error);

            var canAddRole = CanHandle(command, clusterId, displayAlternateNames);
            if(canAddRole.IsFailure) return Task.FromResult((Result<bool, Error>)canAddRole.Error);


            // The role is loaded again from the writable repository with its role properties
            // included, and AddUserRole acts on this instance. CanHandle has already found it
            // through the read repository within the cluster.
            Role role = _roleRepo.Find(new RolePKSpecificationWithRoleProperties(command.RoleInfo.RoleId)).First();
            // A role that exists but is not linked to the requested property is a not-found error
            // keyed by both ids.
            Maybe<RoleProperty> roleProperty = role.RoleProperties.Where(p => p.PropertyId == command.RoleInfo.PropertyId).TryFirst();
            if (roleProperty.HasNoValue) return Task.FromResult((Result<bool, Error>)Error.NotFound("RoleProperty", "RoleProperty", $"{command.RoleInfo.RoleId} - {command.RoleInfo.PropertyId}"));

            // Any existing user role for this user on this role property counts as a duplicate,
            // whatever its dates are.
            if (roleProperty.Value.UserRoles.Where(u=> u.UserId == command.ExternalUserId).TryFirst().HasValue)
            {
                var roleName = displayAlternateNames && !string.IsNullOrWhiteSpace(role.RoleNameAlternate) ? role.RoleNameAlternate : role.RoleName;
                return Task.FromResult((Result<bool, Error>)Error.ValueAlreadyExist("Role","Role", roleName));
            }

            // The call reuses the period validated earlier. The role property's own rules can
            // still reject the assignment, and that Error is passed back unchanged.
            var addRole = roleProperty.Value.AddUserRole(command.ExternalUserId, datePeriod.Value);
            if(addRole.IsFailure) return Task.FromResult((Result<bool, Error>)addRole.Error);

            return Task.FromResult((Result<bool, Error>)true);
        }

        /// <summary>
        /// The checks run in a fixed order and the first failure is returned. The order is: the
        /// target user exists and is external, the property exists, the role exists in the cluster
        /// and is active, neither date is before today, and the logged-in user is an admin.
        /// </summary>
        Result<bool, Error> CanHandle(Command command, Id clusterId, bool useAlternateNames)
        {
            Maybe<User> user = _userReadRepo.GetAll().Where(u => u.UserId == command.ExternalUserId).TryFirst();
            if (user.HasNoValue) return Error.NotFound("User", "User", $"{command.ExternalUserId}");
            if (user.Value.UserTypeId != (Id)UserType.ExternalUser) return User.UserTypeNotExternalUser();

            Maybe<Property> property = _propertyReadRepo.GetAll().Where(p => p.PropertyId == command.RoleInfo.PropertyId).TryFirst();
            if (property.HasNoValue) return Error.NotFound("Property", "Property", $"{command.RoleInfo.PropertyId}");

            Maybe<Role> role = _roleReadRepo.GetAll().Where(r=> r.ClusterId == clusterId && r.RoleId == command.RoleInfo.RoleId).TryFirst();
            if (role.HasNoValue) return Error.NotFound("Role", "Role", $"{command.RoleInfo.RoleId}");
            if (role.Value.IsActive == false) return Error.InactiveEntity("Role", $"{command.RoleInfo.RoleId}");

            // DateTime.Today uses the local clock of the machine, so the cutoff follows its time
            // zone.
            DateOnly today = DateOnly.FromDateTime(DateTime.Today);
            // A start equal to today passes. If today is the 10th, a start on the 9th fails.
            if(command.RoleInfo.StartDate < today)
            {
                var roleName = useAlternateNames && !string.IsNullOrWhiteSpace(role.Value.RoleNameAlternate) ? role.Value.RoleNameAlternate : role.Value.RoleName;
                return UserRole.StartDateInThePast(roleName);
            }
            // A null EndDate makes this lifted comparison false, so an assignment with no end date
            // passes.
            if(command.RoleInfo.EndDate < today)
            {
                var roleName = useAlternateNames && !string.IsNullOrWhiteSpace(role.Value.RoleNameAlternate) ? role.Value.RoleNameAlternate : role.Value.RoleName;
                return UserRole.EndDateInThePast(roleName);
            }

            Maybe<User> loggedinUser = _userReadRepo.GetAll().Where(u => u.UserId == command.LoggedInUserId).TryFirst();
            // A logged-in user id that matches no user is handled like a non-admin user. That
            // error names the property rather than the role.
            if (loggedinUser.HasNoValue || loggedinUser.Value.UserTypeId != (Id)UserType.Admin)
            {
                var propertyName = useAlternateNames && !string.IsNullOrWhiteSpace(property.Value.PropertyNameAlternate) ? property.Value.PropertyNameAlternate : property.Value.PropertyName;
                return UserRole.UserCannotAddRole(propertyName);
            }

            return true;
        }
    }
}
