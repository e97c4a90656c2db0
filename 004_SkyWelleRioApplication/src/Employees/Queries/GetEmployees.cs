/*
 * Builds the employee list for a query. Employees, optionally limited to one home site, each get a
 * count of their user roles and are then filtered by role state or by a given role. The rows are
 * then joined in memory to their property and position names, sorted and searched. Query carries
 * the filters and is made through Create. Handler reads each repository into a list and shapes
 * every row first as EmployeeData and then as Data, which maps to GetEmployeesListDTO. If reading
 * the cluster preferences fails, that error is returned before any repository is read.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Employees.Contracts;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq.Expressions;

namespace Sky.WelleRio.Application.Employees.Queries;

public static class GetEmployees
{
    /// <summary>
    /// Filters are set once through Create and have private setters, and a null filter is not
    /// applied. PropertyId decides which sites' roles are counted and matched, while
    /// EmployeePropertyId decides which employees are listed at all.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id? PropertyId { get; private set; }
        public EmployeeAuthState? State { get; private set; }
        public Id? EmployeePropertyId { get; private set; }
        public Id? RoleId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        public string? Search { get; private set; }

        private Query(Id? propertyId, EmployeeAuthState? state, Id? employeePropertyId, Id? roleId, bool displayAlternateNames, string? search)
        {
            PropertyId = propertyId;
            State = state;
            EmployeePropertyId = employeePropertyId;
            RoleId = roleId;
            DisplayAlternateNames = displayAlternateNames;
            Search = search;
        }

        public static Query Create(Id? propertyId, EmployeeAuthState? state, Id? employeePropertyId, Id? roleId, bool displayAlternateNames, string? search)
        {
            return new Query(propertyId, state, employeePropertyId, roleId, displayAlternateNames, search);
        }
    }


    /// <summary>
    /// Holds each employee's resolved display name and role count, before the property and position
    /// are looked up for the final Data row.
    /// </summary>
    public sealed class EmployeeData
    {
        public Id PropertyId { get; set; }
        public string? EmployeeNumber { get; set; }
        public string? EmployeeName { get; set; }
        public string? EmployeePhotoKey { get; set; }
        public Id UserId { get; set; }
        public Id PositionId { get; set; }
        public int RolesCount { get; set; }
    }

    public sealed class Data
    {
        public int PropertyId { get; set; }
        public string? PropertyName { get; set; }
        public string? PropertySymbol { get; set; }
        public string? EmployeeNumber { get; set; }
        public string? EmployeeName { get; set; }
        public string? EmployeePosition { get; set; }
        public int EmployeeRolesCount { get; set; }
        public string? EmployeePhotoKey { get; set; }

        /// <summary>
        /// Joins the fields with single spaces, and string.Join writes a null field as empty. A row
        /// named "Ana Lee" with no position and 2 roles therefore ends in "Ana Lee  2" with two
        /// spaces, so a search for "lee 2" does not match it. Because the roles count is included,
        /// a search for a digit can match on it.
        /// </summary>
        public string SearchableText()
        {
            var searchText = string.Join(" ", [
                PropertyName,
                PropertySymbol,
                EmployeeNumber,
                EmployeeName,
                EmployeePosition,
                EmployeeRolesCount.ToString()
                ]);
            return searchText;
        }

        /// <summary>
        /// A field-for-field copy with no extra shaping, so any rule about names or counts must
        /// live in Handle.
        /// </summary>
        public GetEmployeesListDTO ToGetEmployeesListDTO()
        {
            return new GetEmployeesListDTO
            {
                PropertyId = PropertyId,
                PropertyName = PropertyName,
                PropertySymbol = PropertySymbol,
                EmployeeNumber = EmployeeNumber,
                EmployeeName = EmployeeName,
                EmployeePosition = EmployeePosition,
                EmployeeRolesCount = EmployeeRolesCount,
                EmployeePhotoKey = EmployeePhotoKey,
            };
        }
    }

    public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<Employee> _employeeReadRepo;
        private IReadOnlyRepository<Property> _propertyReadRepo;
        private IReadOnlyRepository<Position> _positionReadRepo;
        private IReadOnlyRepository<Role> _roleReadRepo;
        private IReadOnlyRepository<RoleProperty> _rolePropertyReadRepo;
        private IReadOnlyRepository<User> _userReadRepo;
        private IReadOnlyRepository<UserRole> _userRoleReadRepo;

        private readonly GetClusterPreferences _getClusterPreferences;


        public Handler(IReadOnlyRepository<Employee> employeeReadRepo,
                       IReadOnlyRepository<Property> propertyReadRepo,
                       IReadOnlyRepository<Position> positionReadRepo,
                       IReadOnlyRepository<Role> roleReadRepo,
                       IReadOnlyRepository<RoleProperty> rolePropertyReadRepo,
                       IReadOnlyRepository<User> userReadRepo,
                       IReadOnlyRepository<UserRole> userRoleReadRepo,
                       GetClusterPreferences getClusterPreferences)
        {
            _employeeReadRepo = employeeReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _positionReadRepo = positionReadRepo;
            _roleReadRepo = roleReadRepo;
            _rolePropertyReadRepo = rolePropertyReadRepo;
            _userReadRepo = userReadRepo;
            _userRoleReadRepo = userRoleReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// Everything is read into memory and joined there. Each repository query runs once, and
        /// all later filters, lookups and the search work on lists.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);

            // Alternate names are used only when both the caller and the cluster preferences allow
            // it. If either is false, DisplayName, PropertyName and PositionName are used.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            var employeesQuery = _employeeReadRepo.GetAll();
            // This compares the employee's own site, which is separate from PropertyId, which only
            // narrows the roles.
            if (query.EmployeePropertyId != null)
                employeesQuery = employeesQuery.Where(employee => employee.PropertyId == query.EmployeePropertyId);

            // Roles are counted at the site of the query when one is given, else at every site.
            var userRolesQuery = _userRoleReadRepo.GetAll();
            if (query.PropertyId != null)
                userRolesQuery = userRolesQuery.Where(userRole => userRole.PropertyId == query.PropertyId);

            // The list is read once so that the per-employee count and the RoleId filter both
            // reuse it without querying again.
            var userRoles = userRolesQuery.Select(userRole => new { userRole.UserId, userRole.RoleId }).ToList();

            // RolesCount counts matching rows in userRoles. A user holding roles 4 and 9 in scope
            // gets 2, and an employee with no user gets 0 without scanning the list.
            var employees = employeesQuery.ToList()
                .Select(employee => new EmployeeData
                {
                    PropertyId = employee.PropertyId,
                    EmployeeNumber = employee.EmployeeNumber,
                    EmployeeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(employee.DisplayNameAlternate) ? employee.DisplayNameAlternate : employee.DisplayName,
                    EmployeePhotoKey = employee.PhotoKey,
                    UserId = employee.UserId,
                    PositionId = employee.PositionId,
                    RolesCount = employee.UserId == null ? 0 : userRoles.Count(userRole => userRole.UserId == employee.UserId)
                })
                .ToList();

            // HasRole keeps employees holding at least one role; a role id keeps those holding it.
            if (query.State == EmployeeAuthState.HasRole)
                employees = employees.Where(employee => employee.RolesCount > 0).ToList();

            // This check uses the same userRoles list, so when PropertyId is set the role must be
            // held at that site. Combined with HasRole, both conditions must hold.
            if (query.RoleId != null)
                employees = employees.Where(employee => userRoles.Any(userRole => userRole.UserId == employee.UserId && userRole.RoleId == query.RoleId)).ToList();

            // The whole property and position tables are loaded, and each employee is matched by a
            // linear search over them.
            var properties = _propertyReadRepo.GetAll().ToList();
            var positions = _positionReadRepo.GetAll().ToList();

            // Sorting uses the default string comparer, so rows with no property name come first.
            // Within one property, rows are ordered by employee number.
            var result = employees
                .Select(employee =>
                {
                    var property = properties.FirstOrDefault(p => p.PropertyId == employee.PropertyId);
                    // Positions are matched on both property and position id, so the same
                    // PositionId at another site is never picked. If either lookup fails, that
                    // name, and for a property also its symbol, is left null.
                    var position = positions.FirstOrDefault(p => p.PropertyId == employee.PropertyId && p.PositionId == employee.PositionId);
                    return new Data
                    {
                        PropertyId = employee.PropertyId,
                        PropertyName = property == null ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(property.PropertyNameAlternate) ? property.PropertyNameAlternate : property.PropertyName,
                        PropertySymbol = property?.PropertySymbol,
                        EmployeeNumber = employee.EmployeeNumber,
                        EmployeeName = employee.EmployeeName,
                        EmployeePosition = position == null ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(position.PositionNameAlternate) ? position.PositionNameAlternate : position.PositionName,
                        EmployeeRolesCount = employee.RolesCount,
                        EmployeePhotoKey = employee.EmployeePhotoKey
                    };
                })
                .OrderBy(employee => employee.PropertyName)
                .ThenBy(employee => employee.EmployeeNumber)
                .ToList();

            // Search runs in memory on Data.SearchableText, as in GetRatingScales.
            if (!string.IsNullOrWhiteSpace(query.Search))
                result = result.Where(employee => employee.SearchableText().Contains(query.Search, StringComparison.OrdinalIgnoreCase)).ToList();

            // Filters that match nothing give an empty list as a successful result, not an error.
            return Task.FromResult<Result<List<Data>, Error>>(result);
        }
    }
}
