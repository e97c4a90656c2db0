/*
 * Applies a termination event from the HR feed. The event's property code is mapped through the
 * active Daltedex interface to a property id. That id, the employee number and the termination
 * date are then passed to TerminateEmployee. Lookup failures and a failed termination come back as
 * faulted tasks carrying the error message, and success returns a completed task.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class EmployeeTerminatedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<EmployeeTerminatedMessage>>
    {
        private readonly TerminateEmployee _terminateEmployee;
        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
        private readonly IRepository<Domain.Employees.Employee> _employeeRepo;

        public Handler(TerminateEmployee terminateEmployee, IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo, IRepository<Employee> employeeRepo)
        {
            _terminateEmployee = terminateEmployee;
            _interfaceReadRepo = interfaceReadRepo;
            _employeeRepo = employeeRepo;
        }

        public Task Handle(EventEnvelope<EmployeeTerminatedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;
            // Only the first active Daltedex interface is consulted. Without one, no property code
            // can be resolved.
            var Interface = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            if (Interface.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));
            var property = Interface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            // A property mapping that exists but is inactive is rejected as an invalid state
            // before the not-found check, so the two cases give different errors.
            if (property.HasValue && !property.Value.IsActive)
                return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, nameof(InterfaceProperty.MappingCode)).Message));
            if (property.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            // The termination date loses its time of day when converted to DateOnly. The employee
            // is found and validated inside TerminateEmployee, not here.
            var terminateResult = _terminateEmployee.Handle(Id.Of(property.Value.PropertyId), request_.EmployeeNumber, DateOnly.FromDateTime(request_.TerminationDate));

            if (terminateResult.IsFailure)
                return Task.FromException(new Exception(terminateResult.Error.Message));

            // Task.FromResult(true) acts as an already completed Task; callers never read the
            // boolean through the Task return type.
            return Task.FromResult(true);
        }

    }
}
