/*
 * Lists the active or inactive roles of the current cluster, with how many employees hold each
 * one, as a MediatR query handler. The handler reads the cluster preferences to get the cluster id
 * and the alternate-name setting. It filters and projects the roles, applies an optional text
 * search, then sorts and materializes the list. Employee counts are filled in afterwards from the
 * user-role assignments and the employees that have a user. ToRoleListDTO maps each Data to the
 * outgoing contract.
 */
using System.Collections.Generic;
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Roles.Contracts;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Error = Sky.NetCore.Exception.Error;
using Property = Sky.WelleRio.Domain.Properties.Property;

namespace Sky.WelleRio.Application.Roles.Queries;

public static class GetRoles
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(bool displayAlternateNames, bool isActive, string? search)
        {
            DisplayAlternateNames = displayAlternateNames;
            IsActive = isActive;
            Search = search;
        }

        public bool DisplayAlternateNames { get; private set; }
        /// <summary>
        /// Selects which roles are listed: true returns only active roles, false only inactive
        /// ones.
        /// </summary>
        public bool IsActive { get; private set; }

        public string? Search { get; private set; }

        public static Query Create(bool displayAlternateNames, bool isActive, string? search) => new(displayAlternateNames, isActive, search);
    }

    public sealed class Data
    {
        public Id RoleId { get; set; } = null!;
        public string RoleName { get; set; } = null!;
        /// <summary>
        /// Stays zero until the handler's counting loop sets it after the list is built.
        /// </summary>
        public int EmployeesCount { get; set; }
        public RoleListDTO ToRoleListDTO() => new()
        {
            RoleId = (int)RoleId,
            RoleName = RoleName,
            EmployeesCount = EmployeesCount
        };
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>,
        Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<Role> _roleReadRepo;
        private IReadOnlyRepository<RoleProperty> _rolePropertyReadRepo;
        private IReadOnlyRepository<Property> _propertyReadRepo;
        private IReadOnlyRepository<UserRole> _userRoleReadRepo;
        private IReadOnlyRepository<User> _userReadRepo;
        private IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Role> roleReadRepo,
            IReadOnlyRepository<RoleProperty> rolePropertyReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo,
            IReadOnlyRepository<User> userReadRepo,
            IReadOnlyRepository<UserRole> userRoleReadRepo,
            IReadOnlyRepository<Employee> employeeReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _roleReadRepo = roleReadRepo;
            _rolePropertyReadRepo = rolePropertyReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _userReadRepo = userReadRepo;
            _userRoleReadRepo = userRoleReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferences = _getClusterPreferences.GetData();
            // A preferences failure is returned as the error result; the cluster id and name
            // setting used below both come from a successful read.
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);

            // Alternate names are used only when both the caller and the cluster preferences ask
            // for them; a blank alternate falls back to the primary name.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // Only roles of the preferences' cluster whose active state equals the requested one
            // are kept.
            var roles = _roleReadRepo.GetAll()
                .Where(role => role.ClusterId == clusterPreferences.Value.ClusterId && role.IsActive == query.IsActive)
                .Select(role => new Data
                {
                    RoleId = role.RoleId,
                    RoleName = isUseAlternateNames && !string.IsNullOrWhiteSpace(role.RoleNameAlternate) ? role.RoleNameAlternate : role.RoleName
                });

            // Search runs against the name shown, as in the other list queries.
            if (!string.IsNullOrWhiteSpace(query.Search))
                roles = roles.Search(role => role.RoleName).Containing(query.Search.Trim());

            // Search and sorting are applied before materializing, so the list holds only matching
            // roles in name order. A null or whitespace search lists all of them.
            var data = roles.OrderBy(role => role.RoleName).ToList();

            // An employee counts once per role, through the user the role is assigned to, however
            // many properties the assignment covers.
            var employeeUserIds = _employeeReadRepo.GetAll().Where(employee => employee.UserId != null).Select(employee => employee.UserId).ToList()
                .Select(userId => (int)userId).ToHashSet();
            // All assignments are loaded once and counted in memory for each role. Employees
            // without a user were left out of the set, so they never count.
            var userRoles = _userRoleReadRepo.GetAll().ToList();
            // For example, role 4 may be assigned to user 10 for two properties, to user 11 and to
            // user 12, where only users 10 and 11 belong to employees. That gives role 4 an
            // EmployeesCount of 2, and a role with no assignments gets 0.
            foreach (var role in data)
                role.EmployeesCount = userRoles
                    .Where(userRole => (int)userRole.RoleId == (int)role.RoleId && employeeUserIds.Contains(userRole.UserId))
                    .Select(userRole => (int)userRole.UserId)
                    .Distinct()
                    .Count();

            // The task is returned already completed, and an empty list is a success.
            return Task.FromResult<Result<List<Data>, Error>>(data);
        }
    }
}
