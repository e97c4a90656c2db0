/*
 * Counts employees and how many of them hold roles at a property. The Query takes the property
 * where roles are checked, an optional employee property to narrow the employees and an optional
 * role id to narrow the roles. The Handler gathers the distinct user ids holding a matching role
 * there, then checks each employee's user id against that set. Both counts are returned in a
 * successful result; no path in Handle returns an error.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Employees.Contracts;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Properties;

namespace Sky.WelleRio.Application.Employees.Queries
{
    public class GetEmployeesCount
    {
        public sealed class Query : IQuery<Result<Data, Error>>
        {
            public Id PropertyId { get; private set; }
            /// <summary>
            /// Null means employees of every property are counted; otherwise only those of this
            /// property.
            /// </summary>
            public Id EmployeePropertyId { get; private set; }
            /// <summary>
            /// Null counts holders of any role at PropertyId; otherwise only holders of this role.
            /// </summary>
            public Id RoleId { get; private set; }

            private Query(Id propertyId, Id employeePropertyId, Id roleId)
            {
                PropertyId = propertyId;
                EmployeePropertyId = employeePropertyId;
                RoleId = roleId;
            }

            public static Query Create(Id propertyId, Id employeePropertyId, Id roleId)
            {
                return new Query(propertyId, employeePropertyId, roleId);
            }
        }

        public sealed class Data
        {
            public int AllCount { get; set; }
            public int HasRolesCount { get; set; }

            public GetEmployeesCountDTO ToGetEmployeesCountDTO()
            {
                return new GetEmployeesCountDTO()
                {
                    AllCount = AllCount,
                    HasRolesCount = HasRolesCount
                };
            }
        }
        
        public sealed class Handler : IRequestHandler<QueryEnvelope<GetEmployeesCount.Query, Result<GetEmployeesCount.Data, Error>>, Result<GetEmployeesCount.Data, Error>>
        {
            private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
            private readonly IReadOnlyRepository<UserRole> _userRoleReadRepo;
            private readonly IReadOnlyRepository<Role> _roleReadRepo;
            private IReadOnlyRepository<Property> _propertyReadRepo;
            private IReadOnlyRepository<RoleProperty> _rolePropertyReadRepo;

            public Handler(
                IReadOnlyRepository<Employee> employeeReadRepo,
                IReadOnlyRepository<UserRole> userRoleReadRepo,
                IReadOnlyRepository<Role> roleReadRepo,
                IReadOnlyRepository<Property> propertyReadRepo,
                IReadOnlyRepository<RoleProperty> rolePropertyReadRepo)
            {
                _employeeReadRepo = employeeReadRepo;
                _userRoleReadRepo = userRoleReadRepo;
                _roleReadRepo = roleReadRepo;
                _propertyReadRepo = propertyReadRepo;
                _rolePropertyReadRepo = rolePropertyReadRepo;
            }

            public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;

                // The employee query stays unexecuted until the user ids are read, so the optional
                // filter below is applied in the query itself.
                var employees = _employeeReadRepo.GetAll();
                if (query.EmployeePropertyId != null)
                    employees = employees.Where(employee => employee.PropertyId == query.EmployeePropertyId);

                // Role holders are counted by the roles they hold at the site, narrowed to one role
                // when a role id is given; GetEmployees lists the same employees.
                var userRoles = _userRoleReadRepo.GetAll().Where(userRole => userRole.PropertyId == query.PropertyId);
                if (query.RoleId != null)
                    userRoles = userRoles.Where(userRole => userRole.RoleId == query.RoleId);

                // Distinct role holders at the property, loaded into memory for the membership
                // test below.
                var roleHolders = userRoles.Select(userRole => userRole.UserId).Distinct().ToList();
                // Every employee counts here, including those without a user id, and an employee
                // is counted once per row even when two rows share a user id.
                var userIds = employees.Select(employee => employee.UserId).ToList();

                return Task.FromResult<Result<Data, Error>>(new Data
                {
                    AllCount = userIds.Count,
                    HasRolesCount = userIds.Count(userId => userId != null && roleHolders.Contains(userId))
                });
            }
        }
    }
}
