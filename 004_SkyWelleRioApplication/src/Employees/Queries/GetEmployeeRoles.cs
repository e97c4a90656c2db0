/*
 * Lists the roles an employee holds. The query names the employee by property id and employee
 * number, with an optional property id as a filter. The handler finds the employee, follows its
 * user id into user-role records, and joins them with roles and properties to get one Data row per
 * assignment, sorted by property name then role name. A missing employee gives a NotFound error,
 * and an employee with no user gives an empty list. Data rows can be turned into
 * EmployeeRoleListDTO objects.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Domain.Users.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Employees.Queries;

public static class GetEmployeeRoles
{
    /// <summary>
    /// The setters are private and the constructor is private, so Create is the only way to build a
    /// query and its values cannot change afterwards.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id EmployeePropertyId { get; private set; }
        public string EmployeeNumber { get; private set; }
        public Id PropertyId { get; private set; }
        public bool DisplayAlternateNames { get;private set; } 

        private Query(Id employeePropertyId, string employeeNumber, Id propertyId, bool displayAlternateNames)
        {
            EmployeePropertyId = employeePropertyId;
            EmployeeNumber = employeeNumber;
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public static Query Create(Id employeePropertyId, string employeeNumber, Id propertyId, bool displayAlternateNames)
        {
            return new Query(employeePropertyId, employeeNumber, propertyId, displayAlternateNames);
        }
    }

    public sealed class Data
    {
        public Id RoleId { get; set; } = null!;
        public Id RolePropertyId { get; set; } = null!;
        public string RolePropertyName { get; set; } = null!;
        public string RoleName { get; set; } = null!;

        public DateOnly StartDate { get; set; }
        public DateOnly? EndDate { get; set; }

        /// <summary>
        /// Both Id values go through Id's explicit int conversion. The dates are copied as they
        /// are, so a null EndDate stays null in the DTO.
        /// </summary>
        public EmployeeRoleListDTO ToEmployeeRoleListDTO()
        {
            return new EmployeeRoleListDTO()
            {
                RolePropertyId = (int)RolePropertyId,
                RoleId = (int)RoleId,
                RolePropertyName = RolePropertyName,
                RoleName = RoleName,
                StartDate = StartDate,
                EndDate = EndDate,
            };
        }
    }
    

    /// <summary>
    /// All work runs synchronously, and each outcome is wrapped with Task.FromResult.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>,
        Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<Employee> _employeeReadRepo;
        private IReadOnlyRepository<Role> _roleReadRepo;
        private IReadOnlyRepository<User> _userReadRepo;
        private IReadOnlyRepository<UserRole> _userRoleReadRepo;
        private IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Employee> employeeReadRepo, IReadOnlyRepository<Role> roleReadRepo,
            IReadOnlyRepository<UserRole> userRoleReadRepo, IReadOnlyRepository<Property> propertyReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _employeeReadRepo = employeeReadRepo;
            _roleReadRepo = roleReadRepo;
            _userRoleReadRepo = userRoleReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _propertyReadRepo = propertyReadRepo;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // Both the property id and the employee number must match. TryFirst returns a Maybe:
            // it takes the first row when several match and has no value when none do.
            var employee = _employeeReadRepo.GetAll()
                .Where(e => e.PropertyId == query.EmployeePropertyId && e.EmployeeNumber == query.EmployeeNumber)
                .TryFirst();

            // The not-found identifier joins the two lookup values with " - ", so the error names
            // both parts of the key.
            if (employee.HasNoValue)
                return Task.FromResult<Result<List<Data>, Error>>(Error.NotFound("Employee", "Employee", $"{query.EmployeePropertyId} - {query.EmployeeNumber}"));

            // An employee without a user holds no roles.
            if (employee.Value.UserId == null)
                return Task.FromResult<Result<List<Data>, Error>>(new List<Data>());

            // The query is still deferred at this point, so the optional property filter below is
            // added to it before anything runs.
            var userRoles = _userRoleReadRepo.GetAll().Where(userRole => userRole.UserId == employee.Value.UserId);

            // A property id narrows the list to the roles held at that property.
            if (query.PropertyId != null)
                userRoles = userRoles.Where(userRole => userRole.PropertyId == query.PropertyId);

            // Both joins are inner joins, so a user-role row whose role or property has no match
            // is dropped from the result. The first ToList runs the joined query, and the sort
            // then happens in memory. For example, rows (B, Cook), (A, Bar) and (A, Admin) come
            // out as (A, Admin), (A, Bar), (B, Cook).
            var roles = userRoles
                .Join(_roleReadRepo.GetAll(), userRole => userRole.RoleId, role => role.RoleId, (userRole, role) => new { userRole, role })
                .Join(_propertyReadRepo.GetAll(), ur => ur.userRole.PropertyId, property => property.PropertyId, (ur, property) => new Data
                {
                    RoleId = ur.role.RoleId,
                    RolePropertyId = property.PropertyId,
                    RolePropertyName = property.PropertyName,
                    RoleName = ur.role.RoleName,
                    StartDate = ur.userRole.DatePeriod.StartDate,
                    EndDate = ur.userRole.DatePeriod.EndDate
                })
                .ToList()
                .OrderBy(role => role.RolePropertyName)
                .ThenBy(role => role.RoleName)
                .ToList();

            return Task.FromResult<Result<List<Data>, Error>>(roles);
        }
    }
}
