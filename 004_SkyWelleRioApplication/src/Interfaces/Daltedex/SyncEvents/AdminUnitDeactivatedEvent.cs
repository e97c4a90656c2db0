/*
 * Resolves the property code and admin-unit code of a deactivation notice to internal ids, through
 * the mappings of the active Daltedex interface, and hands those ids to DeactivateAdminUnit. Each
 * failed lookup, and a failed deactivation, comes back as a faulted task carrying the error's
 * message, so the caller sees an exception rather than a Result. Success completes the task, and
 * nothing is saved here.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

/// <summary>
/// Handles the sync event that deactivates a mapped admin unit and its subtree; the work itself is
/// delegated to DeactivateAdminUnit.
/// </summary>
public static class AdminUnitDeactivatedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<AdminUnitDeactivatedMessage>>
    {
        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
        private readonly DeactivateAdminUnit _deactivateAdminUnit;

        public Handler(IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo, DeactivateAdminUnit deactivateAdminUnit)
        {
            _interfaceReadRepo = interfaceReadRepo;
            _deactivateAdminUnit = deactivateAdminUnit;
        }

        public Task Handle(EventEnvelope<AdminUnitDeactivatedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;

            // If more than one active Daltedex interface matches, only the first one is used.
            var interfaceValue = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            if (interfaceValue.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));

            var property = interfaceValue.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            // An inactive mapping is reported as an invalid state before the not-found check, so a
            // matched but inactive property never reaches the unit lookup.
            if (property.HasValue && !property.Value.IsActive)
                return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, "MappingCode").Message));
            if (property.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            // The unit code is matched only among that property's own mappings, so the same code
            // under another property is not found.
            var adminUnitMapping = property.Value.InterfaceAdminUnits.Where(f => f.MappingCode == request_.AdminUnitCode).TryFirst();
            if (adminUnitMapping.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceAdminUnitMappings", "InterfaceAdminUnitMappings", request_.AdminUnitCode).Message));

            var deactivateResult = _deactivateAdminUnit.Handle(property.Value.PropertyId, adminUnitMapping.Value.AdminUnitId);
            if (deactivateResult.IsFailure)
                return Task.FromException(new Exception(deactivateResult.Error.Message));

            // The true value is only a completed task, since the method's return type is a plain
            // Task and nothing reads the value.
            return Task.FromResult(true);
        }
    }
}
