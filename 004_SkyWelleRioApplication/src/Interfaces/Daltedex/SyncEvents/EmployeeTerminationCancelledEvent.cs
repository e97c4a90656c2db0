/*
 * Reverses a pending termination when the HR feed cancels it. Handle maps the event's property
 * code to a property id through the active Daltedex interface. It then passes that id and the
 * employee number to CancelEmployeeTermination; no date is involved. A failed step returns a
 * faulted task with the error message and stops further processing, while success returns a
 * completed task.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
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

public static class EmployeeTerminationCancelledEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<EmployeeTerminationCancelledMessage>>
    {
        private CancelEmployeeTermination _cancelEmployeeTermination;
        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;

        public Handler(CancelEmployeeTermination cancelEmployeeTermination, IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo)
        {
            _cancelEmployeeTermination = cancelEmployeeTermination;
            _interfaceReadRepo = interfaceReadRepo;
        }
        /// <summary>
        /// Runs synchronously, so the returned task is already complete or faulted when Handle
        /// returns.
        /// </summary>
        public Task Handle(EventEnvelope<EmployeeTerminationCancelledMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;
            // The property must be mapped under the active Daltedex interface before the employee can
            // be identified, because employees are keyed by property and employee number.
            var Interface = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            if (Interface.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));
            var property = Interface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            // A mapping that exists but is inactive is checked first and reported as an invalid
            // state. Only a mapping that is not there at all gives not found.
            if (property.HasValue && !property.Value.IsActive)
                return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, nameof(InterfaceProperty.MappingCode)).Message));
            if (property.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            // CancelEmployeeTermination decides whether the employee exists and has a termination
            // to cancel. Its error is re-wrapped in a plain Exception.
            var cancelTermination = _cancelEmployeeTermination.Handle(Id.Of(property.Value.PropertyId), request_.EmployeeNumber);
            if(cancelTermination.IsFailure)
                return Task.FromException(new Exception(cancelTermination.Error.Message));

            return Task.FromResult(true);
        }
    }
}
