/*
 * Handles the start-of-sync message by calling StartSync on the active Daltedex interface, read
 * through the writable repository. With no such interface, a faulted task carries a NotFound
 * message.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

/// <summary>
/// Opens the sync window of the active Daltedex interface; the per-item sync events are accepted
/// only while it is open.
/// </summary>
public static class SyncStartedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<SyncStartedMessage>>
    {
        private readonly IRepository<Domain.Interfaces.Interface> _interfaceRepo;

        public Handler(IRepository<Domain.Interfaces.Interface> interfaceRepo)
        {
            _interfaceRepo = interfaceRepo;
        }

        public Task Handle(EventEnvelope<SyncStartedMessage> request, CancellationToken cancellationToken)
        {
            // This lookup ignores SyncStartedOn and SyncEndedOn, unlike the lookup in the per-item
            // handlers.
            var daltedexInterface = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            if (daltedexInterface.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));

            // Only the first matching interface is started, and the handler does not save.
            daltedexInterface.Value.StartSync();

            return Task.FromResult(true);
        }
    }
}
