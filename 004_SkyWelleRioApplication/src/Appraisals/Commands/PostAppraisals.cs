/*
 * Posts the appraisals of one property for a batch of request and employee pairs, through a
 * MediatR command and its handler. The handler loads the property with its preferences, rejects
 * repeated pairs, and loads the candidate appraisals. It then checks that the user's active roles
 * for today's UTC date include the property's posting role, and finds the employees in the admin
 * units those roles cover. Each pair is checked in turn and its appraisals are posted through
 * their state objects. The first failed check or post is returned as the error.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Commands;
public static class PostAppraisals
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        /// <summary>
        /// The constructor is private, so Create is the only way to build a command.
        /// </summary>
        private Command(Id propertyId, Id loggedInUserId, List<RequestKeys> RequestedEmployees)
        {
            PropertyId= propertyId;
            LoggedInUserId = loggedInUserId;
            this.RequestedEmployees = RequestedEmployees;
        }

        public Id PropertyId { get; private set; }

        public Id LoggedInUserId { get; private set; }
        public List<RequestKeys> RequestedEmployees { get; set; }

        public static Command Create(Id propertyId,Id loggedInUserId, List<RequestKeys> appraisalsInfo)
        {
            return new Command(propertyId,loggedInUserId, appraisalsInfo);
        }
    }

    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<Appraisal> _appraisalRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<UserRole> _userRoleReadRepo;
        private readonly IReadOnlyRepository<RoleAdminUnit> _roleAdminUnitReadRepo;

        public Handler(IRepository<Appraisal> appraisalRepo, IReadOnlyRepository<Employee> employeeReadRepo, IReadOnlyRepository<UserRole> userRoleReadRepo, IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo, IReadOnlyRepository<RoleAdminUnit> roleAdminUnitReadRepo)
        {
            _appraisalRepo = appraisalRepo;
            _userRoleReadRepo = userRoleReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _roleAdminUnitReadRepo = roleAdminUnitReadRepo;
        }

        /// <summary>
        /// All work runs synchronously, and every result is wrapped in an already completed task.
        /// </summary>
        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            var property = _propertyReadRepo
                .Find(new PropertyPkWithPreferencesSpecification(command.PropertyId))
                .TryFirst();

            if (property.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound("property", "property", (int)command.PropertyId));

            // Request ids and employee numbers are collected as two separate lists, so the query
            // below loads any cross combination. For example, pairs (1, A) and (2, B) also load an
            // appraisal for (1, B). The per-pair filter in the loop narrows this again.
            var requestsId = command.RequestedEmployees.Select(x => x.RequestId).ToList();

            var employeeNumbers = command.RequestedEmployees.Select(x => x.EmployeeNumber).ToList();

            // Pairs are grouped on both keys, and only the first group with more than one entry is
            // reported. For example, two entries of (5, E1) return DuplicatedEmployee(5, E1), even
            // if other pairs repeat too.
            var duplicatedRequestForEmp = command.RequestedEmployees
                .GroupBy(emp => new { emp.RequestId, emp.EmployeeNumber })
                .Where(empGroup => empGroup.Count() > 1)
                .Select(empGroup => new { empGroup.Key.RequestId, empGroup.Key.EmployeeNumber }).FirstOrDefault();

            if (duplicatedRequestForEmp != null)
                return Task.FromResult<Result<bool, Error>>(Appraisal.DuplicatedEmployee(duplicatedRequestForEmp.RequestId, duplicatedRequestForEmp.EmployeeNumber));

            var appraisals = _appraisalRepo.Find(new AppraisalByPropertySpecification(command.PropertyId))
                .Where(x => requestsId.Contains((int)x.RequestId) && employeeNumbers.Contains(x.EmployeeNumber)).ToList();


            // Role periods are compared on the UTC date and are inclusive at both ends. A missing
            // end date means the role is still active.
            var currentDate = DateOnly.FromDateTime(DateTime.UtcNow);

            var roleIds = _userRoleReadRepo.GetAll()
                .Where(x => x.PropertyId == command.PropertyId && x.UserId == command.LoggedInUserId && currentDate >= x.DatePeriod.StartDate &&
                            (!x.DatePeriod.EndDate.HasValue || currentDate <= x.DatePeriod.EndDate.Value)).Select(x => x.RoleId).ToList();
            
            // If the property has no posting role set, no user passes this check.
            if (property.Value.PropertyPreferences.AppraisalPostingRoleId == null ||
                !roleIds.Contains(property.Value.PropertyPreferences.AppraisalPostingRoleId))
                return Task.FromResult<Result<bool, Error>>(Appraisal.YouDontHavePostingRole());


            // Admin units come from all of the user's active roles at this property, not only from
            // the posting role.
            var roleAdminUnitIds = _roleAdminUnitReadRepo.GetAll().Where(x => x.PropertyId == command.PropertyId && roleIds.Contains(x.RoleId)).Select(X => X.AdminUnitId).ToList();

            var emp = _employeeReadRepo.GetAll().Where(x => x.PropertyId == command.PropertyId && roleAdminUnitIds.Contains(x.AdminUnitId))
                .Select(x => new
                {
                    x.EmployeeNumber,
                    x.EmployeeStateId,
                }).ToList();

            foreach (var RequestedEmployee in command.RequestedEmployees)
            {
                // An employee outside the covered admin units is reported as not found, keyed as
                // "propertyId-employeeNumber".
                var employee = emp.Where(x => x.EmployeeNumber == RequestedEmployee.EmployeeNumber).TryFirst();

                if (employee.HasNoValue)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound("Employee", "Employee", $"{command.PropertyId}-{RequestedEmployee.EmployeeNumber}"));

                // Only employees whose state matches EmployeeState.Current, cast to Id, may have
                // appraisals posted.
                if (employee.Value.EmployeeStateId != (Id)EmployeeState.Current)
                    return Task.FromResult<Result<bool, Error>>(Appraisal.EmployeeNotCurrentEmployee(employee.Value.EmployeeNumber));

                var appraisalsToUpdate = appraisals
                    .Where(x => (int)x.RequestId == RequestedEmployee.RequestId
                                && x.EmployeeNumber == RequestedEmployee.EmployeeNumber)
                    .ToList();

                // A pair must match at least one loaded appraisal, otherwise the error is keyed as
                // "propertyId-requestId-employeeNumber".
                if (appraisalsToUpdate.Count == 0)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound("Appraisal", "Appraisal", $"{command.PropertyId}-{RequestedEmployee.RequestId}-{RequestedEmployee.EmployeeNumber}"));

                foreach (var appraisal in appraisalsToUpdate)
                {
                    // Posting is delegated to the appraisal's current state object. A failed post
                    // stops the whole batch, but appraisals posted before it are not reverted
                    // here.
                    var appraisalState = appraisal.GetAppraisalState();
                    var result = appraisalState.Post(appraisal, command.LoggedInUserId);

                    if (result.IsFailure)
                        return Task.FromResult<Result<bool, Error>>(result.Error);
                }

            }


            // True is returned only after every requested pair has passed its checks and been
            // posted.
            return Task.FromResult<Result<bool, Error>>(true);
        }
    }
}
