/*
 * Processes a sync message saying an employee was deleted. It finds the active Daltedex interface
 * and the interface property whose mapping code matches the message, then loads the employee by
 * that property's id and the employee number. The deletion is refused while any appraisal,
 * appraisal request or admin unit still refers to the employee. Otherwise it removes the linked
 * user, removes each appraisal rule naming the employee while closing the gaps in rule numbering,
 * takes the employee out of every collection holding it, and removes the employee last. Errors
 * come back as a faulted task carrying the error message instead of being thrown.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using System.Threading;
using System.Threading.Tasks;
using Sky.WelleRio.Domain.Employees;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Domain.Users.Specifications;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.AdminUnits;
using System.Collections.Generic;
using System.Linq;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.Positions;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static class EmployeeDeletedEvent
    {
        public sealed class Handler : INotificationHandler<EventEnvelope<EmployeeDeletedMessage>>
        {
            /// <summary>
            /// The employee, user, appraisal rule and collection repositories are changed here; the
            /// read-only ones are only queried for the checks and lookups.
            /// </summary>
            private IRepository<Employee> _employeeRepo;
            private IRepository<User> _userRepo;
            private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
            private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
            private readonly IReadOnlyRepository<Interface> _interfaceReadRepo;
            private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
            private IRepository<AppraisalRule> _appraisalRuleRepo;
            private IReadOnlyRepository<EmployeeCollectionItem> _employeeCollectionItemReadRepo;
            private IRepository<EmployeeCollection> _employeeCollectionRepo;

            public Handler(IRepository<Employee> employeeRepo, IRepository<User> userRepo, IReadOnlyRepository<AdminUnit> adminUnitReadRepo, IReadOnlyRepository<Appraisal> appraisalReadRepo, IReadOnlyRepository<Interface> interfaceReadRepo, IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo, IRepository<AppraisalRule> appraisalRuleRepo, IRepository<EmployeeCollection> employeeCollectionRepo, IReadOnlyRepository<EmployeeCollectionItem> employeeCollectionItemReadRepo)
            {
                _employeeRepo = employeeRepo;
                _userRepo = userRepo;
                _adminUnitReadRepo = adminUnitReadRepo;
                _appraisalReadRepo = appraisalReadRepo;
                _interfaceReadRepo = interfaceReadRepo;
                _appraisalRequestReadRepo = appraisalRequestReadRepo;
                _appraisalRuleRepo = appraisalRuleRepo;
                _employeeCollectionRepo = employeeCollectionRepo;
                _employeeCollectionItemReadRepo = employeeCollectionItemReadRepo;
            }

            /// <summary>
            /// On success this returns a completed task, and on each failure a task faulted with a
            /// plain exception, so an awaiting caller sees the exception with the error text.
            /// </summary>
            public Task Handle(EventEnvelope<EmployeeDeletedMessage> request, CancellationToken cancellationToken)
            {
                var daltedexInterface = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();

                // If no active interface of the Daltedex type exists, nothing further is looked
                // up.
                if (daltedexInterface.HasNoValue)
                    return Task.FromException(new System.Exception(Error.NotFound("Interface", nameof(Interface), InterfaceType.Daltedex).Message));

                var employeeProperty = daltedexInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request.Event.PropertyCode).TryFirst();

                // There are three outcomes: a matching property that is inactive gives an
                // invalid-state error, no match gives not-found, and an active match goes on. When
                // several properties share the mapping code, only the first is considered.
                if (employeeProperty.HasValue && !employeeProperty.Value.IsActive)
                    return Task.FromException(new System.Exception(Error.InvalidEntityState(nameof(InterfaceProperty), request.Event.PropertyCode, nameof(InterfaceProperty.MappingCode)).Message));
                else if (employeeProperty.HasNoValue)
                    return Task.FromException(new System.Exception(Error.NotFound("InterfaceProperty", nameof(InterfaceProperty), request.Event.PropertyCode).Message));

                // The employee key combines the property id from the interface mapping with the
                // employee number from the message.
                var employee = _employeeRepo.Find(new EmployeePKSpecification(employeeProperty.Value.PropertyId, request.Event.EmployeeNumber)).FirstOrDefault();

                if (employee == null)
                    return Task.FromException(new System.Exception(Error.NotFound("Employee", nameof(Employee), $"{employeeProperty.Value.PropertyId} - {request.Event.EmployeeNumber}").Message));

                // An appraisal blocks the deletion when the employee is its appraisee (same
                // property and number) or its appraiser or reviewer by user id. The user-id match
                // is not limited to the employee's property, and only the first hit is named in
                // the error.
                var appraisalsOfEmployee = _appraisalReadRepo.GetAll()
                    .Where(a => (employee.PropertyId == a.PropertyId && employee.EmployeeNumber == a.EmployeeNumber) ||
                    employee.UserId == a.AppraiserUserId || employee.UserId == a.ReviewerUserId)
                    .TryFirst();

                if (appraisalsOfEmployee.HasValue)
                    return Task.FromException(new System.Exception(Error.InvalidEntityState(nameof(Appraisal), $"{appraisalsOfEmployee.Value.PropertyId} - {appraisalsOfEmployee.Value.RequestId} - {appraisalsOfEmployee.Value.AppraisalId}", "EmployeeNumber").Message));

                // Only requests raised by this user within the employee's own property block the
                // deletion.
                var requestsOfEmployee = _appraisalRequestReadRepo.GetAll()
                    .Where(ar => ar.PropertyId == employee.PropertyId && ar.RequestedByUserId == employee.UserId)
                    .TryFirst();

                if (requestsOfEmployee.HasValue)
                    return Task.FromException(new System.Exception(Error.InvalidEntityState(nameof(AppraisalRequest), $"{requestsOfEmployee.Value.PropertyId} - {requestsOfEmployee.Value.RequestId}", "RequestedByUserId").Message));

                // An admin unit whose head is this employee also blocks it.
                var adminUnitOfEmployee = _adminUnitReadRepo.GetAll()
                    .Where(au => au.AdminUnitHeadPropertyId == employee.PropertyId && au.AdminUnitHeadNumber == employee.EmployeeNumber)
                    .TryFirst();

                if (adminUnitOfEmployee.HasValue)
                    return Task.FromException(new System.Exception(Error.InvalidEntityState(nameof(AdminUnit), $"{adminUnitOfEmployee.Value.PropertyId} - {adminUnitOfEmployee.Value.AdminUnitId}", "AdminUnitHeadNumber").Message));

                // All three blocking checks run before the first Remove call, so a rejection at
                // those stages leaves every repository unchanged. A missing user is not an error;
                // the step is just skipped.
                var user = _userRepo.Find(new UserPKSpecification(employee.UserId)).FirstOrDefault();

                if (user != null)
                {
                    _userRepo.Remove(user);
                }

                // These are the rules in the employee's property where the employee is the
                // appraisee or the appraiser.
                var appraiserRules = _appraisalRuleRepo.Find(new AppraisalRuleByPropertySpecification(employee.PropertyId))
                    .Where(ar => ar.AppraiseeEmployeeNumber == employee.EmployeeNumber || ar.AppraiserEmployeeNumber == employee.EmployeeNumber).ToList();

                if (appraiserRules != null && appraiserRules.Count > 0)
                {
                    foreach (var appraiserRule in appraiserRules)
                    {
                        // The property's rules are read again on each pass, and every rule
                        // numbered above the removed one moves down by one. For example, with
                        // rules 1 to 5 and the employee only in rule 2, rules 3, 4 and 5 become 2,
                        // 3 and 4, and rule 2 is removed.
                        var appraiseeRuleList = _appraisalRuleRepo.Find(new AppraisalRuleByPropertySpecification(employee.PropertyId))
                            .Where(x => x.RuleNumber > appraiserRule.RuleNumber)
                            .OrderBy(p => p.RuleNumber)
                            .ToList();

                        foreach (var appraiseeRule in appraiseeRuleList)
                        {
                            appraiseeRule.UpdateRuleNumber(appraiseeRule.RuleNumber - 1);
                        }

                        _appraisalRuleRepo.Remove(appraiserRule);
                    }
                }

                // These items show which collections hold the employee; each collection is then
                // loaded with its items so it can drop the employee itself.
                var employeeCollectionItems = _employeeCollectionItemReadRepo.GetAll()
                    .Where(eci => eci.PropertyId == employee.PropertyId && eci.EmployeeNumber == employee.EmployeeNumber)
                    .ToList();

                if (employeeCollectionItems != null && employeeCollectionItems.Count > 0)
                {
                    foreach (var eci in employeeCollectionItems)
                    {
                        var employeeCollection = _employeeCollectionRepo.Find(new EmployeeCollectionPKSpecificationWithItems(employee.PropertyId, eci.CollectionId)).TryFirst();

                        // DeleteEmployee reports its outcome as a Result. On failure the handler
                        // stops with that message, and the employee itself is not removed.
                        var result = employeeCollection.Value.DeleteEmployee(employee.EmployeeNumber);

                        if (result.IsFailure)
                        {
                            return Task.FromException(new System.Exception(result.Error.Message));
                        }
                    }
                }

                // The employee is removed only after its user, its rules and its collection
                // memberships have been handled.
                _employeeRepo.Remove(employee);

                return Task.FromResult(true);

            }
        }
    }
}
