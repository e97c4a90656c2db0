/*
 * Applies an edit to an existing role: its name fields and, optionally, the properties linked to
 * it and the admin units linked under each property. The Command carries the new values plus an
 * EntityState flag on each property and unit entry. The Handler loads the role with its property
 * links and reads cluster preferences. It then runs three validators against read-only
 * repositories and calls domain methods on the loaded role in a fixed order. Each step returns the
 * first Error it meets, a success returns the role's id, and the handler itself calls no save
 * method.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Roles.Specifications;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Roles.Commands;

public static class UpdateRole
{
    /// <summary>
    /// Input for the update. A null RoleProperties list leaves the role's property links untouched;
    /// a non-null list is applied entry by entry according to each entry's State.
    /// </summary>
    public sealed class Command : ICommand<Result<int, Error>>
    {
        private Command(Id roleId, string roleName, string roleNameAlternate, string description, string menuRights, List<UpdateRolePropertyInfo> roleProperties)
        {
            RoleId = roleId;
            RoleName = roleName;
            RoleNameAlternate = roleNameAlternate;
            Description = description;
            MenuRights = menuRights;
            RoleProperties = roleProperties;
        }
        public Id RoleId { get; set; }
        public string RoleName { get; set; } = null!;
        public string? RoleNameAlternate { get; set; }
        public string? Description { get; set; }
        public string? MenuRights { get; set; }
        public List<UpdateRolePropertyInfo>? RoleProperties { get; set; }

        /// <summary>
        /// This is the only way to build a Command from outside, since the constructor is private.
        /// It passes values through unchecked, and all checks happen in the Handler.
        /// </summary>
        public static Command Create(Id roleId, string roleName, string roleNameAlternate, string? description, string? menuRights, List<UpdateRolePropertyInfo>? roleProperties)
            => new(roleId, roleName, roleNameAlternate, description, menuRights, roleProperties);

        /// <summary>
        /// One property entry. Deleted unlinks the property, Added links it together with its Added
        /// units, and Updated edits the units of an existing link. The handler skips entries with
        /// any other state.
        /// </summary>
        public class UpdateRolePropertyInfo
        {
            public UpdateRolePropertyInfo(Id propertyId, List<UpdateRoleAdminUnitInfo>? roleAdminUnitIds, EntityState state)
            {
                PropertyId = propertyId;
                // A null unit list becomes an empty one, so the handler and validators enumerate
                // RoleAdminUnits without null checks.
                RoleAdminUnits = roleAdminUnitIds ?? new();
                State = state;
            }
            public Id PropertyId { get; set; }
            public List<UpdateRoleAdminUnitInfo> RoleAdminUnits { get; set; } = null!;
            public EntityState State { get; set; }
        }
        /// <summary>
        /// One admin unit entry. Under an Updated property, Deleted and Added are applied and
        /// Updated is rejected; under an Added property only Added is used.
        /// </summary>
        public class UpdateRoleAdminUnitInfo
        {
            public UpdateRoleAdminUnitInfo(Id adminUnitId, EntityState state)
            {
                AdminUnitId = adminUnitId;
                State = state;
            }
            public Id AdminUnitId { get; set; }
            public EntityState State { get; set; }
        }
    }

    /// <summary>
    /// Work is synchronous, and every result, success or error, is wrapped with Task.FromResult.
    /// </summary>
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<int, Error>>, Result<int, Error>>
    {
        /// <summary>
        /// The write repository supplies the tracked role that is changed. The read-only
        /// repositories are used only by the validators.
        /// </summary>
        private readonly IRepository<Role> _roleRepo;
        private readonly IReadOnlyRepository<Role> _roleReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private readonly IReadOnlyRepository<RoleProperty> _rolePropertyReadRepo;
        private readonly IReadOnlyRepository<RoleAdminUnit> _roleAdminUnitReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<User> _userReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(
            IRepository<Role> roleRepo,
            IReadOnlyRepository<Role> roleReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo,
            IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
            IReadOnlyRepository<RoleProperty> rolePropertyReadRepo,
            IReadOnlyRepository<RoleAdminUnit> roleAdminUnitReadRepo,
            IReadOnlyRepository<Employee> employeeReadRepo,
            IReadOnlyRepository<User> userReadRepo,
            GetClusterPreferences getClusterPreferences
            )
        {
            _roleRepo = roleRepo;
            _roleReadRepo = roleReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _rolePropertyReadRepo = rolePropertyReadRepo;
            _roleAdminUnitReadRepo = roleAdminUnitReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _userReadRepo = userReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<int, Error>> Handle(CommandEnvelope<Command, Result<int, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // The UseAlternateNames flag decides whether ValidateRole requires the alternate name
            // and checks it for uniqueness. The same flag is passed to UpdateMainInfo.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
            {
                return Task.FromResult<Result<int, Error>>(clusterPreferences.Error);
            }
            var useAlternateNames = clusterPreferences.Value.UseAlternateNames;

            // The specification loads the role with its RoleProperties, which the Updated branch
            // below searches for existing links.
            var roleMaybe = _roleRepo.Find(new RolePKSpecificationWithRoleProperties(command.RoleId)).TryFirst();
            // An unknown role id is reported as NotFound before any validation.
            if (roleMaybe.HasNoValue)
            {
                return Task.FromResult<Result<int, Error>>(Error.NotFound("Role", "Role", $"{command.RoleId}"));
            }

            // Validation runs in order role name, properties, admin units, and the first failure
            // is returned. Without a property list only the role name is checked.
            var result = ValidateRole(command, useAlternateNames);
            if (result.IsFailure)
            {
                return Task.FromResult<Result<int, Error>>(result.Error);
            }

            result = ValidateProperties(command);
            if (result.IsFailure)
            {
                return Task.FromResult<Result<int, Error>>(result.Error);
            }

            result = ValidateAdminUnits(command);
            if (result.IsFailure)
            {
                return Task.FromResult<Result<int, Error>>(result.Error);
            }

            // Main fields change only after all three validators pass. A failure here returns
            // before any property link is touched.
            result = roleMaybe.Value.UpdateMainInfo(command.RoleName, command.RoleNameAlternate, command.Description, command.MenuRights, useAlternateNames);
            if (result.IsFailure)
            {
                return Task.FromResult<Result<int, Error>>(result.Error);
            }

            if (command.RoleProperties != null)
            {
                // All property removals run before any additions or unit changes, so a Deleted
                // entry and an Added entry for the same property end with a fresh link.
                var rolePropertiesToRemove = command.RoleProperties.Where(p => p.State == EntityState.Deleted).ToList();
                foreach (var roleProperty in rolePropertiesToRemove)
                {
                    var removed = roleMaybe.Value.RemoveRoleProperty(roleProperty.PropertyId);
                    if (removed.IsFailure)
                    {
                        return Task.FromResult<Result<int, Error>>(removed.Error);
                    }
                }

                // This list holds Updated and Added entries, plus entries in any other non-Deleted
                // state, which match neither branch below and are ignored.
                var rolePropertiesAllowRemove = command.RoleProperties.Where(p => p.State != EntityState.Deleted).ToList();
                foreach (var roleProperty in rolePropertiesAllowRemove)
                {
                    if (roleProperty.State == EntityState.Updated)
                    {
                        // ValidateProperties only checks that the property exists, not that it is
                        // linked to the role, so a missing link is reported here as not found.
                        var roleEntity = roleMaybe.Value.RoleProperties.Where(rp => rp.PropertyId == roleProperty.PropertyId).FirstOrDefault();
                        if (roleEntity == null)
                        {
                            return Task.FromResult<Result<int, Error>>(Error.NotFound("RoleProperty", "RoleProperty", $"{command.RoleId} - {roleProperty.PropertyId}"));
                        }

                        // Units are applied in list order and a failure returns at once. Unit
                        // changes made earlier in this loop, and property removals, have already
                        // been applied to the loaded role by then.
                        foreach (var unit in roleProperty.RoleAdminUnits)
                        {
                            if (unit.State == EntityState.Deleted)
                            {
                                var removed = roleEntity.RemoveRoleAdminUnit(unit.AdminUnitId);
                                if (removed.IsFailure)
                                {
                                    return Task.FromResult<Result<int, Error>>(removed.Error);
                                }
                            }
                            else if (unit.State == EntityState.Added)
                            {
                                var added = roleEntity.AddRoleAdminUnit(unit.AdminUnitId);
                                if (added.IsFailure)
                                {
                                    return Task.FromResult<Result<int, Error>>(added.Error);
                                }
                            }
                            else if (unit.State == EntityState.Updated)
                            {
                                // An Updated unit is refused with a domain error instead of being
                                // applied, which also stops processing of the remaining entries.
                                return Task.FromResult<Result<int, Error>>(RoleAdminUnit.AdminUnitCannotBeUpdated(unit.AdminUnitId));
                            }
                        }
                    }
                    else if (roleProperty.State == EntityState.Added)
                    {
                        // AddRoleProperty returns the new link, so its units are attached to that
                        // object directly rather than looked up in RoleProperties.
                        var rolePropertyAdded = roleMaybe.Value.AddRoleProperty(roleProperty.PropertyId);
                        if (rolePropertyAdded.IsFailure)
                        {
                            return Task.FromResult<Result<int, Error>>(rolePropertyAdded.Error);
                        }

                        foreach (var unit in roleProperty.RoleAdminUnits)
                        {
                            // Under a newly added property only Added units are linked. Entries in
                            // any other state are ignored without error.
                            if (unit.State == EntityState.Added)
                            {
                                var roleAdminUnitAdded = rolePropertyAdded.Value.AddRoleAdminUnit(unit.AdminUnitId);
                                if (roleAdminUnitAdded.IsFailure)
                                {
                                    return Task.FromResult<Result<int, Error>>(roleAdminUnitAdded.Error);
                                }
                            }
                        }
                    }
                }
            }

            // Success returns the role's own id value.
            return Task
                .FromResult<Result<int, Error>>(roleMaybe.Value.RoleId.Value);
        }

        /// <summary>
        /// Checks the role name and, when alternate names are in use, the alternate name. Each
        /// failure is returned as soon as it is found.
        /// </summary>
        private Result<bool, Error> ValidateRole(Command command, bool useAlternateNames)
        {
            // Uniqueness ignores case and surrounding spaces and excludes the role being edited.
            // For example, " Admin " clashes with another role named "admin" but not with this
            // role's own current name.
            var roleName = _roleReadRepo.GetAll()
                .Where(r => r.RoleName.Trim().ToLower() == command.RoleName.Trim().ToLower() && command.RoleId != r.RoleId)
                .FirstOrDefault();
            if (roleName != null) return Error.ValueAlreadyExist("RoleName", "RoleName", roleName.RoleName);

            // When the cluster does not use alternate names, the alternate name is neither
            // required nor checked.
            if (useAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(command.RoleNameAlternate)) return Error.ValueRequired("RoleNameAlternate", "RoleNameAlternate");
                var roleNameAltName = _roleReadRepo.GetAll()
                    .Where(r => r.RoleNameAlternate!.Trim().ToLower() == command.RoleNameAlternate!.Trim().ToLower() && command.RoleId != r.RoleId)
                    .FirstOrDefault();

                if (roleNameAltName != null) return Error.ValueAlreadyExist("RoleNameAlternate", "RoleNameAlternate", roleNameAltName.RoleNameAlternate!);
            }

            return true;
        }
        /// <summary>
        /// Returns success at once when there is no property list. Otherwise it checks existence
        /// first, then duplicates.
        /// </summary>
        private Result<bool, Error> ValidateProperties(Command command)
        {
            if (command.RoleProperties == null) return true;
            // Left-joins the requested entries to all properties, so an entry with no match pairs
            // with null. The first such entry is reported NotFound, and Deleted entries are
            // checked too.
            var notExistingProperty = command.RoleProperties
                .GroupJoin(_propertyReadRepo.GetAll(), roleProperty => roleProperty.PropertyId, property => property.PropertyId, (roleProperty, matchedProperties) => new { roleProperty, matchedProperties })
                .SelectMany(a => a.matchedProperties.DefaultIfEmpty(), (a, matchedProperty) => new { a, matchedProperty })
                .Where(a => a.matchedProperty == null)
                .Select(a => a.a.roleProperty)
                .FirstOrDefault();
            if (notExistingProperty != null)
            {
                return Error.NotFound("Property", "Property", notExistingProperty.PropertyId);
            }

            // Grouping uses id and state together. So (P1, Deleted) plus (P1, Added) passes as a
            // relink, while two (P1, Added) entries fail with "P1" in the message.
            var duclicatesProperty = command.RoleProperties
                .GroupBy(roleProperty => new { roleProperty.PropertyId, roleProperty.State })
                .Where(g => g.Count() > 1)
                .Select(g => g.Key)
                .ToList();
            if (duclicatesProperty.Any())
            {
                var ids = duclicatesProperty.Select(p => p.PropertyId).ToList();
                return Error.ValueAlreadyExist("Property", "PropertyId", string.Join(", ", ids));
            }


            return true;
        }
        /// <summary>
        /// The first two results are both computed before either is reported. Then the order is
        /// descendants, existence, duplicates, inactive units, and the first failure is returned.
        /// </summary>
        private Result<bool, Error> ValidateAdminUnits(Command command)
        {
            if (command.RoleProperties == null) return true;
            // Each unit is matched on its property id and its admin unit id together, so an admin
            // unit that exists only under another property counts as not found. Entries under
            // Deleted properties are skipped, but Deleted units under kept properties are still
            // checked.
            var nonMatchingRoleAdminUnit = command.RoleProperties
                .SelectMany(roleProperty => roleProperty.RoleAdminUnits, (roleProperty, roleAdminUnit) => new { roleProperty, roleAdminUnit })
                .GroupJoin(_adminUnitReadRepo.GetAll(), a => new { roleProperty = a.roleProperty.PropertyId, roleAdminUnit = Id.Of(a.roleAdminUnit.AdminUnitId) }, adminUnit => new { roleProperty = adminUnit.PropertyId, roleAdminUnit = adminUnit.AdminUnitId }, (a, matchingAdminUnits) => new { a, matchingAdminUnits })
                .Where(a => !a.matchingAdminUnits.Any() && a.a.roleProperty.State != EntityState.Deleted)
                .Select(a => new { roleProperty = a.a.roleProperty.PropertyId, roleAdminUnit = Id.Of(a.a.roleAdminUnit.AdminUnitId) })
                .FirstOrDefault();

            // Finds requested units whose nested-set node has descendants. Only units without
            // descendants pass, whatever the unit entry's own state, except under Deleted
            // properties.
            var adminUnitWithDecendant = command.RoleProperties
                .SelectMany(roleProperty => roleProperty.RoleAdminUnits, (roleProperty, roleAdminUnit) => new { roleProperty, roleAdminUnit })
                .Join(_adminUnitReadRepo.GetAll(), a => new { roleProperty = a.roleProperty.PropertyId, roleAdminUnit = Id.Of(a.roleAdminUnit.AdminUnitId) }, adminUnit => new { roleProperty = adminUnit.PropertyId, roleAdminUnit = adminUnit.AdminUnitId }, (a, adminUnit) => new { a, adminUnit })
                .Where(a => a.adminUnit.NestedSet.HasDescendants() && a.a.roleProperty.State != EntityState.Deleted)
                .Select(a => new { roleAdminUnit = a.adminUnit.AdminUnitId })
                .FirstOrDefault();

            // The descendant error is returned in preference to the not-found error when both
            // apply, although the not-found search runs first.
            if (adminUnitWithDecendant != null)
            {
                return RoleAdminUnit.AdminUnitMustHaveNoDecendants(adminUnitWithDecendant.roleAdminUnit);
            }
            else if (nonMatchingRoleAdminUnit != null)
            {
                return Error.NotFound("AdminUnit", "AdminUnit", nonMatchingRoleAdminUnit.roleAdminUnit);
            }

            // Counts admin unit ids across all kept properties regardless of unit state. The same
            // unit under two properties fails, and so does a Deleted plus an Added entry for one
            // unit under a single property.
            var duclicatesAdminUnit = command.RoleProperties
                .Where(p => p.State != EntityState.Deleted)
                .SelectMany(roleProperty => roleProperty.RoleAdminUnits.Select(adminUnit => adminUnit.AdminUnitId))
                .GroupBy(adminUnit => adminUnit)
                .Where(g => g.Count() > 1)
                .Select(g => g.Key.ToString())
                .ToList();
            if (duclicatesAdminUnit.Any())
            {
                return Error.ValueAlreadyExist("RoleAdminUnit", "AdminUnitId", string.Join(", ", duclicatesAdminUnit));
            }

            // Only Added units under kept properties must point at an active admin unit. Deleted
            // or other-state entries that refer to inactive units pass.
            var inactiveAdminUnit = command.RoleProperties
                .SelectMany(roleProperty => roleProperty.RoleAdminUnits, (roleProperty, roleAdminUnit) => new { roleProperty, roleAdminUnit })
                .Join(_adminUnitReadRepo.GetAll(), a => new { roleProperty = a.roleProperty.PropertyId, roleAdminUnit = a.roleAdminUnit.AdminUnitId }, adminUnit => new { roleProperty = adminUnit.PropertyId, roleAdminUnit = adminUnit.AdminUnitId }, (a, adminUnit) => new { a, adminUnit })
                .Where(a => a.a.roleProperty.State != EntityState.Deleted && !a.adminUnit.IsActive && a.a.roleAdminUnit.State == EntityState.Added)
                .Select(a => new { roleProperty = a.a.roleProperty.PropertyId, roleAdminUnit = a.a.roleAdminUnit.AdminUnitId })
                .FirstOrDefault();
            if (inactiveAdminUnit != null)
            {
                return RoleAdminUnit.RoleCannotBeLinkedToInactiveAdminUnit(inactiveAdminUnit.roleAdminUnit);
            }
            return true;
        }
    }
}
