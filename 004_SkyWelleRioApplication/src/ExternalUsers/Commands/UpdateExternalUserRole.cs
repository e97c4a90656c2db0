/*
 * Changes the end date of an external user's existing assignment to a role on a property. The
 * handler first reads the cluster preferences, then runs the read-only checks in CanHandle. Only
 * after those pass does it load the role with its role-property links through the writable
 * repository. It then finds the matching role-property and user-role, and rebuilds the date
 * period, keeping the stored start date. Every failure comes back as an Error inside an already
 * completed task, and success returns true.
 */
using System.Diagnostics.CodeAnalysis;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Roles.Specifications;
using Sky.WelleRio.Domain.Users;

namespace Sky.WelleRio.Application.ExternalUsers.Commands;

public static class UpdateExternalUserRole
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        public bool DisplayAlternateNames { get; set; } 
        public Id ExternalUserId { get; set; } = null!;
        public Id LoggedInUserId { get; set; } = null!;
        public ExternalUserRoleInfo RoleInfo { get; set; } = null!;

        private Command(Id externalUserId, Id loggedInUserId, bool displayAlternateNames,
            ExternalUserRoleInfo externalUserRoleInfo)
        {
            ExternalUserId = externalUserId;
            RoleInfo = externalUserRoleInfo;
            LoggedInUserId = loggedInUserId;
            DisplayAlternateNames = displayAlternateNames;
        }

        /// <summary>
        /// The constructor is private, so this factory is the only way to build a command.
        /// </summary>
        public static Command Create(Id externalUserId, Id loggedInUserId, bool displayAlternateNames,
            ExternalUserRoleInfo externalUserRoleInfo)
        {
            return new(externalUserId, loggedInUserId, displayAlternateNames, externalUserRoleInfo);
        }


        /// <summary>
        /// Names the assignment to change by its role and property pair; EndDate is the new end and
        /// may be null.
        /// </summary>
        public class ExternalUserRoleInfo
        {
            public ExternalUserRoleInfo(Id propertyId, Id roleId, DateOnly? endDate)
            {
                PropertyId = propertyId;
                RoleId = roleId;
                EndDate = endDate;
            }
            public Id PropertyId { get; set; }
            public Id RoleId { get; set; }
           
            public DateOnly? EndDate { get; set; }

        }
    }

    public sealed class Handler(
        IRepository<Role> roleRepo,
        IReadOnlyRepository<Role> roleReadRepo,
        IReadOnlyRepository<Property> propertyReadRepo,
        IReadOnlyRepository<RoleProperty> rolePropertyReadRepo,
        IReadOnlyRepository<Employee> employeeReadRepo,
        IReadOnlyRepository<User> userReadRepo,
        IReadOnlyRepository<UserRole> userRoleReadRepo,
        GetClusterPreferences getClusterPreferences)
        : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request,
            CancellationToken cancellationToken)
        {
            var command = request.Command;
            var clusterPreferencesResult = getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure) return Task.FromResult<Result<bool, Error>>(clusterPreferencesResult.Error);

            var clusterId = clusterPreferencesResult.Value.ClusterId;
            // Alternate names are used only when the cluster allows them and the caller asks for
            // them; they only affect the property name in the rejection message from CanHandle.
            var useAlternateNames = clusterPreferencesResult.Value.UseAlternateNames && command.DisplayAlternateNames;

            // CanHandle must run before the Find below, because First() throws on an empty result
            // and relies on CanHandle having found a role with this id.
            var canHandle = CanHandle(command, clusterId, useAlternateNames);
            if (canHandle.IsFailure) return Task.FromResult<Result<bool, Error>>(canHandle.Error);

           
            var role = roleRepo.Find(new RolePKSpecificationWithRoleProperties(command.RoleInfo.RoleId)).First();

            // TryFirst yields an empty Maybe when the role is not linked to the requested
            // property, which becomes a NotFound error keyed by role and property.
            var roleProperty= role.RoleProperties
                .Where(p=>p.PropertyId==command.RoleInfo.PropertyId).TryFirst()
                ;
            if(roleProperty.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound(nameof(RoleProperty), nameof(RoleProperty),
                    $"{command.RoleInfo.RoleId} - {command.RoleInfo.PropertyId}"));



            // The user must already hold the role on that property; this command never creates a
            // new assignment.
            var userRole = roleProperty.Value.UserRoles
                .Where(u => u.UserId == command.ExternalUserId).TryFirst()
                ;
            if(userRole.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound(nameof(UserRole),nameof(UserRole),
                    $"{command.ExternalUserId} - {command.RoleInfo.RoleId} - {command.RoleInfo.PropertyId}"));


            // The start date is copied from the current period, so only the end changes; Create
            // can reject the pair, and its error is returned unchanged.
            var period = NullableDatePeriod.Create(userRole.Value.DatePeriod.StartDate, command.RoleInfo.EndDate);
            if (period.IsFailure)
                return Task.FromResult<Result<bool, Error>>(period.Error);

            // The update is applied to the user role reached through the loaded role, and any
            // validation failure it reports is passed back.
            var res = userRole.Value.UpdateMainInfo(period.Value);
            
               if(res.IsFailure)
                   return Task.FromResult<Result<bool, Error>>(res.Error);


            return Task.FromResult<Result<bool, Error>>(true);
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins: for example, a missing external
        /// user is reported even when the role is also missing.
        /// </summary>
        private Result<bool, Error> CanHandle(Command command, Id clusterId, bool useAlternateNames)
        {
         

            var externalUser = userReadRepo.GetAll()
                .Where(u => u.UserId == command.ExternalUserId).TryFirst()
                ;
            if (externalUser.HasNoValue)
                return Error.NotFound(nameof(User), nameof(User),
                    $"{command.ExternalUserId}");

            // An existing user that is not of the external type is rejected, so admins or other
            // types can't be changed here.
            if (externalUser.Value.UserTypeId != UserType.ExternalUser)
                return User.UserTypeNotExternalUser();

            
            
            
            

            var property = propertyReadRepo.GetAll().Where(p => p.PropertyId == command.RoleInfo.PropertyId)  .TryFirst()
                ;
            if (property.HasNoValue)
                return Error.NotFound(nameof(Property), nameof(Property),
                    $"{command.RoleInfo.PropertyId}");

           

            // The role must belong to the cluster taken from the preferences, not just match the
            // id.
            var role = roleReadRepo.GetAll()
                .Where(r =>r.ClusterId==clusterId && r.RoleId == command.RoleInfo.RoleId).TryFirst()
                ;
            if (role.HasNoValue)
                return Error.NotFound(nameof(Role), nameof(Role),
                    $"{command.RoleInfo.RoleId}");

            if (!role.Value.IsActive)
                return Error.InactiveEntity(nameof(Role), $"{command.RoleInfo.RoleId}");



            var loggedInUser = userReadRepo.GetAll().Where(u => u.UserId == command.LoggedInUserId).TryFirst()
                ;
            // Today comes from the local server clock.
            var today = DateOnly.FromDateTime(DateTime.Today);
            // The acting user must be found and be an administrator. The rejection's message
            // names the property, so the property lookup above must run first.
            if (loggedInUser.HasNoValue || loggedInUser.Value.UserTypeId != UserType.Admin)
            {
                var propertyName = useAlternateNames && !string.IsNullOrWhiteSpace(property.Value.PropertyNameAlternate)
                    ? property.Value.PropertyNameAlternate
                    : property.Value.PropertyName;


                return UserRole.UserCannotUpdateRole(propertyName);
            }


            // A null EndDate compares as false here and so is accepted, as is an end date equal to
            // today; with today on the 10th, an end date on the 9th is rejected.
            if (command.RoleInfo.EndDate < today)
                return UserRole.EndDateInThePast();



            return true;
        }
    }
}
