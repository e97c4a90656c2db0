/*
 * Checks a request to create a role. If every check passes, it builds the role with its role
 * properties and their admin units, hands the role to the role repository and returns the new role
 * id. The handler reads cluster preferences first, because they give the cluster id and decide
 * whether an alternate name is required. It then runs the role, property and admin unit checks in
 * that order against the read-only repositories, stopping at the first error. Every result is
 * returned as an already completed task, and no step awaits anything.
 */
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Properties.Queries.Common;
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.Extensions.Localization;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sky.WelleRio.Application.Roles.Commands;

public static class AddRole
{
  /// <summary>
  /// The constructor is private, so a command can only be built through Create. Each
  /// RolePropertyInfo pairs one property id with the admin unit ids to link under that property.
  /// </summary>
  public sealed class Command : ICommand<Result<int, Error>>
  {
    private Command(string roleName, string roleNameAlternate, string description, string menuRights, List<RolePropertyInfo> roleProperties)
    {
      RoleName = roleName;
      RoleNameAlternate = roleNameAlternate;
      Description = description;
      MenuRights = menuRights;
      RoleProperties = roleProperties;
    }

    public string RoleName { get; set; } = null!;
    public string RoleNameAlternate { get; set; }
    public string Description { get; set; }
    public string MenuRights { get; set; }
    public List<RolePropertyInfo> RoleProperties { get; set; }

    public class RolePropertyInfo
    {
      public RolePropertyInfo(Id propertyId, List<Id> roleAdminUnitIds)
      {
        PropertyId = propertyId;
        RoleAdminUnitIds = roleAdminUnitIds;
      }
      public Id PropertyId { get; set; }
      public List<Id> RoleAdminUnitIds { get; set; } = null!;
    }

    /// <summary>
    /// The arguments are stored as given, so the command holds the caller's lists and not copies of
    /// them.
    /// </summary>
    public static Command Create(string roleName, string roleNameAlternate, string description, string menuRights, List<RolePropertyInfo> roleProperties)
      => new(roleName, roleNameAlternate, description, menuRights, roleProperties);
  }

  public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<int, Error>>, Result<int, Error>>
  {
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
       IRepository<Role> roleRepo, IReadOnlyRepository<Role> roleReadRepo, IReadOnlyRepository<Property> propertyReadRepo,
       IReadOnlyRepository<AdminUnit> adminUnitReadRepo, IReadOnlyRepository<RoleProperty> rolePropertyReadRepo,
       IReadOnlyRepository<RoleAdminUnit> roleAdminUnitReadRepo, IReadOnlyRepository<Employee> employeeReadRepo,
       IReadOnlyRepository<User> userReadRepo, GetClusterPreferences getClusterPreferences)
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

      // Whether alternate names are used comes from cluster preferences; if they cannot be read,
      // nothing is added.
      var clusterPreferences = _getClusterPreferences.GetData();
      if (clusterPreferences.IsFailure)
        return Task.FromResult<Result<int, Error>>(clusterPreferences.Error);
      var useAlternateNames = clusterPreferences.Value.UseAlternateNames;

      // Validation runs in order role name, properties, admin units, and the first failure is
      // returned before anything is built.
      var result = ValidateRole(command, useAlternateNames);
      if (result.IsFailure)
        return Task.FromResult<Result<int, Error>>(result.Error);

      result = ValidateProperties(command);
      if (result.IsFailure)
        return Task.FromResult<Result<int, Error>>(result.Error);

      result = ValidateAdminUnits(command);
      if (result.IsFailure)
        return Task.FromResult<Result<int, Error>>(result.Error);

      // The id comes from the repository through the RoleId selector before the role is built. It
      // is also the value returned on success.
      var roleId = _roleRepo.GetNextId(r => r.RoleId);
      var role = Role.Factory.Create(roleId, clusterPreferences.Value.ClusterId, command.RoleName, command.RoleNameAlternate, command.Description, command.MenuRights, true, useAlternateNames);
      if (role.IsFailure)
        return Task.FromResult<Result<int, Error>>(role.Error);

      // Properties and admin units are added through the role itself, so AddRoleProperty and
      // AddRoleAdminUnit can still fail after validation. Any such failure returns early, and the
      // partly built role is never added to the repository.
      foreach (var roleProperty in command.RoleProperties)
      {
        var rolePropertyAdded = role.Value.AddRoleProperty(roleProperty.PropertyId);
        if (rolePropertyAdded.IsFailure)
          return Task.FromResult<Result<int, Error>>(rolePropertyAdded.Error);

        foreach (var adminUnitId in roleProperty.RoleAdminUnitIds)
        {
          var roleAdminUnitAdded = rolePropertyAdded.Value.AddRoleAdminUnit(adminUnitId);
          if (roleAdminUnitAdded.IsFailure)
            return Task.FromResult<Result<int, Error>>(roleAdminUnitAdded.Error);
        }
      }

      // The role is only handed to the repository; this handler does not save changes itself.
      _roleRepo.Add(role.Value);

      // RoleId wraps the number, and its Value is the int returned to the caller.
      return Task.FromResult<Result<int, Error>>(role.Value.RoleId.Value);
    }
    private Result<bool, Error> ValidateProperties(Command command)
    {
      // The GroupJoin with DefaultIfEmpty acts as a left join. For example, a requested property
      // id 7 with no stored property 7 pairs with null, so the check returns NotFound naming 7.
      // Only the first missing id is reported.
      var notExistPropertyInfo = command.RoleProperties
        .GroupJoin(_propertyReadRepo.GetAll(), roleProperty => roleProperty.PropertyId, property => property.PropertyId, (roleProperty, matchedProperties) => new { roleProperty, matchedProperties })
        .SelectMany(a => a.matchedProperties.DefaultIfEmpty(), (a, matchedProperty) => new { a, matchedProperty })
        .Where(a => a.matchedProperty == null)
        .Select(a => a.a.roleProperty)
        .FirstOrDefault();

      if (notExistPropertyInfo is not null)
        return Error.NotFound(nameof(Property), nameof(Property), notExistPropertyInfo.PropertyId);

      // Any property id listed more than once is rejected. For example, ids 3, 5, 3 give one group
      // for 3 with a count of 2. The error joins all repeated ids with commas, so here it names
      // just 3.
      var propertyIdsWithMultipleRoleAdminUnits = command.RoleProperties
       .GroupBy(roleProperty => roleProperty.PropertyId)
       .Where(g => g.Count() > 1)
       .Select(g => g.Key)
       .ToList();

      if (propertyIdsWithMultipleRoleAdminUnits.Any())
        return Error.ValueAlreadyExist(nameof(Property), nameof(Command.RolePropertyInfo.PropertyId), String.Join(", ", propertyIdsWithMultipleRoleAdminUnits));

      return true;
    }

    private Result<bool, Error> ValidateRole(Command command, bool useAlternateNames)
    {
      // Both sides are trimmed and lower-cased before comparing, so a requested " Admin " matches
      // a stored "admin". The first stored role that matches supplies the name shown in the error.
      Role? roleExists = _roleReadRepo.GetAll()
        .Where(r => command.RoleName.Trim().ToLower() == r.RoleName.Trim().ToLower()).FirstOrDefault();

      if (roleExists is not null)
        return Error.ValueAlreadyExist(nameof(Command.RoleName), nameof(Command.RoleName), roleExists.RoleName);

      // The alternate name is required and checked for uniqueness only when the cluster uses
      // alternate names. Otherwise any value, including an empty one, passes unchecked.
      if (useAlternateNames)
      {
        if (string.IsNullOrWhiteSpace(command.RoleNameAlternate))
          return Error.ValueRequired(nameof(Command.RoleNameAlternate), nameof(Command.RoleNameAlternate));

        Role? roleNameAlternateExists = _roleReadRepo.GetAll()
         .Where(r => command.RoleNameAlternate.Trim().ToLower() == r.RoleNameAlternate.Trim().ToLower()).FirstOrDefault();

        if (roleNameAlternateExists is not null)
          return Error.ValueAlreadyExist(nameof(Command.RoleNameAlternate), nameof(Command.RoleNameAlternate), roleNameAlternateExists.RoleNameAlternate);
      }

      return true;
    }

    /// <summary>
    /// Admin units are matched on property id and admin unit id together. An id that exists only
    /// under a different property therefore counts as not found for the property it was requested
    /// under.
    /// </summary>
    private Result<bool, Error> ValidateAdminUnits(Command command)
    {
      // Step 1: Check if AdminUnitIds exists in _adminUnitReadRepo
      var nonExistentAdminUnitInfo = command.RoleProperties
      .SelectMany(roleProperty => roleProperty.RoleAdminUnitIds, (roleProperty, adminUnitId) => new { roleProperty, adminUnitId })
       .GroupJoin(
         _adminUnitReadRepo.GetAll(),
         a => new { a.roleProperty.PropertyId, AdminUnitId = Id.Of(a.adminUnitId) },
         adminUnit => new { adminUnit.PropertyId, adminUnit.AdminUnitId },
          (a, matchingAdminUnits) => new { a, matchingAdminUnits })
        .Where(a => !a.matchingAdminUnits.Any())
        .Select(a => new { a.a.roleProperty.PropertyId, AdminUnitId = Id.Of(a.a.adminUnitId) })
        .FirstOrDefault();

      // Only the first missing pair is reported, even if several requested ids are missing.
      if (nonExistentAdminUnitInfo is not null)
        return Error.NotFound(nameof(AdminUnit), nameof(AdminUnit), nonExistentAdminUnitInfo.AdminUnitId);

      // Step 2: Check if any AdminUnitId has descendants
      var parentAdminUnit = command.RoleProperties
       .SelectMany(roleProperty => roleProperty.RoleAdminUnitIds, (roleProperty, adminUnitId) => new { roleProperty, adminUnitId })
       .Join(_adminUnitReadRepo.GetAll(), a => new { a.roleProperty.PropertyId, AdminUnitId = Id.Of(a.adminUnitId) }, adminUnit => new { adminUnit.PropertyId, adminUnit.AdminUnitId }, (a, adminUnit) => new { a, adminUnit })
       .Where(a => a.adminUnit.NestedSet.HasDescendants())
       .Select(a => new { a.adminUnit.AdminUnitId })
       .FirstOrDefault();

      // Only admin units whose nested set reports no descendants can be linked. Step 1 has already
      // matched every requested id, so the inner join here drops nothing.
      if (parentAdminUnit is not null)
        return RoleAdminUnit.AdminUnitMustHaveNoDecendants(parentAdminUnit.AdminUnitId);

      // Step 3: Check for duplicate AdminUnitIds in the command
      var duplicateAdminUnitInfo = command.RoleProperties
        .SelectMany(roleProperty => roleProperty.RoleAdminUnitIds)
        .GroupBy(adminUnit => adminUnit)
        .Where(g => g.Count() > 1)
        .Select(g => g.Key.ToString())
        .ToList();

      // Duplicates are counted across all properties together. Id 10 listed under property 3 and
      // again under property 5 is rejected, just as it would be if listed twice under one
      // property.
      if (duplicateAdminUnitInfo.Any())
        return Error.ValueAlreadyExist(nameof(RoleAdminUnit), nameof(RoleAdminUnit.AdminUnitId), String.Join(", ", duplicateAdminUnitInfo));

      // This last check rejects the first requested admin unit whose IsActive flag is false. It
      // runs only after the existence, descendant and duplicate checks have all passed.
      var inactiveAdminUnitInfo = command.RoleProperties
        .SelectMany(roleProperty => roleProperty.RoleAdminUnitIds, (roleProperty, adminUnitId) => new { roleProperty, adminUnitId })
        .Join(_adminUnitReadRepo.GetAll(), a => new { a.roleProperty.PropertyId, AdminUnitId = Id.Of(a.adminUnitId) }, adminUnit => new { adminUnit.PropertyId, adminUnit.AdminUnitId }, (a, adminUnit) => new { a, adminUnit })
        .Where(a => !a.adminUnit.IsActive)
        .Select(a => new { a.a.roleProperty.PropertyId, AdminUnitId = Id.Of(a.a.adminUnitId) })
        .FirstOrDefault();

      if (inactiveAdminUnitInfo is not null)
        return RoleAdminUnit.RoleCannotBeLinkedToInactiveAdminUnit(inactiveAdminUnitInfo.AdminUnitId);

      return true;
    }
  }
}
