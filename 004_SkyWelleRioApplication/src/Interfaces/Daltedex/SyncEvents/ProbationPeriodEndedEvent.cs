/*
 * Ends an employee's probation when the HR feed reports it. Unlike the other sync handlers, it
 * changes the employee entity directly. The property code is mapped to a property id through the
 * active Daltedex interface, and the employee is loaded by property id and employee number. Its
 * position state is checked, and then EndPropation is called on the loaded entity. Any rejection
 * comes back as a faulted task carrying the error message.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class ProbationPeriodEndedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<ProbationPeriodEndedMessage>>
    {
        private IRepository<Domain.Employees.Employee> _employeeRepo;
        private readonly IReadOnlyRepository<InterfaceProperty> _interfacePropertyReadRepo;
        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;

        public Handler(IRepository<Employee> employeeRepo, IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo, IReadOnlyRepository<InterfaceProperty> interfacePropertyReadRepo)
        {
            _employeeRepo = employeeRepo;
            _interfaceReadRepo = interfaceReadRepo;
            _interfacePropertyReadRepo = interfacePropertyReadRepo;
        }

        public Task Handle(EventEnvelope<ProbationPeriodEndedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;
            // The active Daltedex interface supplies the property mappings used to turn the event's
            // property code into a property id.
            var Interface = _interfaceReadRepo.Find(new Domain.Grades.Specifications.ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            if (Interface.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));
            var property = Interface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            if (property.HasValue && !property.Value.IsActive)
                return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, nameof(InterfaceProperty.MappingCode)).Message));
            if (property.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            // Employees are keyed by property id plus employee number, so the same number under
            // another property is a different employee. FirstOrDefault gives null when no row
            // matches.
            var existEmployee = _employeeRepo.Find(new Domain.Employees.Specifications.EmployeePKSpecification(property.Value.PropertyId, request_.EmployeeNumber)).FirstOrDefault();
            // The not-found key joins both parts; for example, property id 7 and employee number
            // E100 give "7 - E100".
            if (existEmployee is null)
                return Task.FromException(new Exception(Error.NotFound("Employee", "Employee", $"{property.Value.PropertyId} - {request_.EmployeeNumber}").Message));
            // Only an employee currently in the Probation position state is accepted. Any other
            // state is rejected as invalid before anything changes.
            if (existEmployee.PositionStateId != PositionState.Probation.ID)
                return Task.FromException(new Exception(Error.InvalidEntityState("Employee", $"{existEmployee.PropertyId} - {existEmployee.EmployeeNumber}", nameof(existEmployee.PositionStateId)).Message));

            // This line is reached only after the property, employee and probation-state checks
            // have all passed.
            existEmployee.EndPropation();
            return Task.FromResult(true);
        }
    }
}
