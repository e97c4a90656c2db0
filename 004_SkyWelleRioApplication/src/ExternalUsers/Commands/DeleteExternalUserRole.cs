/*
 * Removes an external user's assignment to a role at one property, as a MediatR command and its
 * handler. The handler first reads the cluster preferences, then CanHandle validates the request:
 * the target user must exist and be external, the property must exist, the role must belong to the
 * current cluster, and the requester must be an admin. After that it loads the role with its
 * role-property links, finds the link for the requested property and the user's assignment on it,
 * and revokes that assignment through the link. Failures are returned as an Error inside a Result
 * rather than thrown.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Roles.Specifications;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq;
using static Sky.WelleRio.Application.ExternalUsers.Commands.DeleteExternalUserRole.Command;

namespace Sky.WelleRio.Application.ExternalUsers.Commands
{
    public static class DeleteExternalUserRole
    {
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            public Id ExternalUserId { get; set; } = null;
            public Id LoggedInUserId { get; set; } = null;
            public ExternalUserRoleInfo RoleInfo { get; set; } = null;
            public bool DisplayAlternateNames { get; set; }

            private Command(Id externalUserId, Id loggedInUserId, bool displayAlternateNames, ExternalUserRoleInfo externalUserRoleInfo)
            {
                ExternalUserId = externalUserId;
                LoggedInUserId = loggedInUserId;
                DisplayAlternateNames = displayAlternateNames;
                RoleInfo = externalUserRoleInfo;
            }

            /// <summary>
            /// The constructor is private, so this factory is the way callers build a Command; it
            /// stores the arguments as given and checks none of them.
            /// </summary>
            public static Command Create(Id externalUserId, Id loggedInUserId, bool displayAlternateNames, ExternalUserRoleInfo externalUserRoleInfo) =>
                new Command(externalUserId, loggedInUserId, displayAlternateNames, externalUserRoleInfo);

            /// <summary>
            /// Pairs a property with a role, which identifies the role-property link from which the
            /// user's assignment is removed.
            /// </summary>
            public class ExternalUserRoleInfo
            {
                public ExternalUserRoleInfo(Id propertyId, Id roleId)
                {
                    PropertyId = propertyId;
                    RoleId = roleId;
                }

                public Id PropertyId { get; set; }
                public Id RoleId { get; set; }

            }
        }

        /// <summary>
        /// Works on a Command wrapped in a CommandEnvelope and returns the same Result type the
        /// command declares.
        /// </summary>
        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            private readonly IRepository<Role> _roleRepo;
            private readonly IReadOnlyRepository<Role> _roleReadRepo;
            private readonly IReadOnlyRepository<Property> _propertyReadRepo;
            private readonly IReadOnlyRepository<RoleProperty> _rolePropertyReadRepo;
            private readonly IReadOnlyRepository<Domain.Employees.Employee> _employeeReadRepo;
            private readonly IReadOnlyRepository<User> _userReadRepo;
            private readonly IReadOnlyRepository<UserRole> _userRoleReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IRepository<Role> roleRepo, IReadOnlyRepository<Role> roleReadRepo, 
                IReadOnlyRepository<Property> propertyReadRepo, IReadOnlyRepository<RoleProperty> rolePropertyReadRepo, 
                IReadOnlyRepository<Domain.Employees.Employee> employeeReadRepo, IReadOnlyRepository<User> userReadRepo, 
                IReadOnlyRepository<UserRole> userRoleReadRepo, GetClusterPreferences getClusterPreferences)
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
            /// All work runs synchronously, and each outcome is wrapped in an already completed
            /// task.
            /// </summary>
            public System.Threading.Tasks.Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, System.Threading.CancellationToken cancellationToken)
            {
                var command = request.Command;

                var clusterPreferencesResult = _getClusterPreferences.GetData();

                // If the cluster preferences cannot be read, nothing else is checked and their
                // error is passed on unchanged.
                if (clusterPreferencesResult.IsFailure)
                    return System.Threading.Tasks.Task.FromResult(Result.Failure<bool, Error>(clusterPreferencesResult.Error));

                var clusterId = clusterPreferencesResult.Value.ClusterId;
                // Alternate names apply only when both the cluster preference and the command flag
                // are true; for example, cluster true and command false gives false. The value
                // only changes the property name shown in the permission error.
                var useAlternateNames = clusterPreferencesResult.Value.UseAlternateNames && command.DisplayAlternateNames;

                var handleResult = CanHandle(command, clusterId, useAlternateNames);

                if (handleResult.IsFailure)
                    return System.Threading.Tasks.Task.FromResult(Result.Failure<bool, Error>(handleResult.Error));

                // role.Value is read below without a check; CanHandle has already confirmed that a
                // role with this RoleId exists in the cluster.
                var role = _roleRepo.Find(new RolePKSpecificationWithRoleProperties(command.RoleInfo.RoleId)).TryFirst();

                // If the role has no link for the requested property, a NotFound error keyed as
                // "roleId - propertyId" is returned.
                var roleProperty = role.Value.RoleProperties.Where(p => p.PropertyId == command.RoleInfo.PropertyId).TryFirst();

                if (roleProperty.HasNoValue)
                    return System.Threading.Tasks.Task.FromResult(Result.Failure<bool, Error>(Error.NotFound(nameof(RoleProperty), nameof(RoleProperty),
                        $"{command.RoleInfo.RoleId} - {command.RoleInfo.PropertyId}")));

                // The user must already hold the role at this property; otherwise NotFound is
                // keyed as "userId - roleId - propertyId".
                if (roleProperty.Value.UserRoles.Where(u => u.UserId == command.ExternalUserId).TryFirst().HasNoValue)
                    return System.Threading.Tasks.Task.FromResult(Result.Failure<bool, Error>(Error.NotFound(nameof(UserRole), nameof(UserRole),
                        $"{command.ExternalUserId} - {command.RoleInfo.RoleId} - {command.RoleInfo.PropertyId}")));

                // The domain object can still refuse the revocation, and its error is returned as
                // is.
                var revokeUserRoleResult = roleProperty.Value.RevokeUserRole(command.ExternalUserId);

                if (revokeUserRoleResult.IsFailure)
                    return System.Threading.Tasks.Task.FromResult(Result.Failure<bool, Error>(revokeUserRoleResult.Error));

                return System.Threading.Tasks.Task.FromResult(Result.Success<bool, Error>(true));
            }


            /// <summary>
            /// Checks run in a fixed order and the first one that fails decides the error. Error
            /// values and true convert implicitly to the Result return type.
            /// </summary>
            private Result<bool, Error> CanHandle(Command command, Id clusterId, bool useAlternateNames)
            {
                var userResult = _userReadRepo.GetAll().Where(u => u.UserId == command.ExternalUserId).TryFirst();

                if (userResult.HasNoValue)
                    return Error.NotFound(nameof(User), nameof(User), $"{command.ExternalUserId}");

                // A user who exists but is not an external user gets a domain error, not NotFound.
                if (userResult.Value.UserTypeId != UserType.ExternalUser)
                    return User.UserTypeNotExternalUser();

                var propertyResult = _propertyReadRepo.GetAll().Where(p => p.PropertyId == command.RoleInfo.PropertyId).TryFirst();

                if (propertyResult.HasNoValue)
                    return Error.NotFound(nameof(Property), nameof(Property), $"{command.RoleInfo.PropertyId}");

                // The role must match both the id and the current cluster, so a role from another
                // cluster is reported as NotFound, the same as a missing role.
                var roleExists = _roleReadRepo.GetAll().Any(r => r.ClusterId == clusterId && r.RoleId == command.RoleInfo.RoleId);

                if (!roleExists)
                    return Error.NotFound(nameof(Role), nameof(Role), $"{command.RoleInfo.RoleId}");

                var userRequesting = _userReadRepo.GetAll().Where(u => u.UserId == command.LoggedInUserId).TryFirst();

                // A requester who cannot be found is treated the same as one who is not an admin.
                if (userRequesting.HasNoValue || userRequesting.Value.UserTypeId != UserType.Admin)
                {
                    // The alternate name is used only when it is enabled and not blank; for
                    // example, enabled with an alternate of "  " falls back to PropertyName.
                    var propertyName = useAlternateNames && !string.IsNullOrWhiteSpace(propertyResult.Value.PropertyNameAlternate) ?
                        propertyResult.Value.PropertyNameAlternate : propertyResult.Value.PropertyName;

                    return UserRole.UserCannotRevokeRole(propertyName);
                }

                return true;

            }
        }
        }
}
