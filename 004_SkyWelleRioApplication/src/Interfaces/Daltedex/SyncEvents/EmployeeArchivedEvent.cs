/*
 * Handles an employee-archived event from Daltedex. It finds the active Daltedex interface,
 * matches the message's property code to one of that interface's property mappings, and asks
 * ArchiveEmployee to archive the employee by property id and employee number. Every failure comes
 * back as a faulted Task carrying the Error message, not as a thrown exception.
 */
namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Employees;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Exception;
using MediatR;

public static class EmployeeArchivedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<EmployeeArchivedMessage>>
    {
        private IRepository<Employee> _employeeRepo;
        private ArchiveEmployee _archiveEmployee;
        private readonly IReadOnlyRepository<Interface> _interfaceReadRepo;
        public Handler(IRepository<Employee> employeeRepo, ArchiveEmployee archiveEmployee, IReadOnlyRepository<Interface> interfaceReadRepo)
        {
            _employeeRepo = employeeRepo;
            _archiveEmployee = archiveEmployee;
            _interfaceReadRepo = interfaceReadRepo;
        }
        public Task Handle(EventEnvelope<EmployeeArchivedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;
            // TryFirst takes only the first matching interface, so the property mapping below is
            // looked up in that one interface alone.
            var daltedexInterface = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            if (daltedexInterface.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", (string)InterfaceType.Daltedex).Message));

            var property = daltedexInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            // The inactive check comes before the missing check and tests HasValue first, so an
            // inactive mapping gets InvalidEntityState and an absent one gets NotFound.
            if (property.HasValue && !property.Value.IsActive)
                return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, "MappingCode").Message));
            if (property.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            // The mapped internal PropertyId, not the incoming property code, identifies the
            // property for archiving.
            var archieved = _archiveEmployee.Handle(property.Value.PropertyId, request_.EmployeeNumber);
            if (archieved.IsFailure)
                return Task.FromException(new Exception(archieved.Error.Message));

            // The true result is ignored by the notification pipeline; it only gives a completed
            // Task.
            return Task.FromResult(true);
        }
    }
}
