/*
 * Handles the end-of-sync message by calling EndSync on the active Daltedex interface, read
 * through the writable repository. A missing interface gives a faulted task with a NotFound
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
/// Closes the sync window of the active Daltedex interface; later per-item sync events are
/// refused until the next start.
/// </summary>
public static class SyncEndedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<SyncEndedMessage>>
    {
        private readonly IRepository<Domain.Interfaces.Interface> _interfaceRepo;

        public Handler(IRepository<Domain.Interfaces.Interface> interfaceRepo)
        {
            _interfaceRepo = interfaceRepo;
        }

        public Task Handle(EventEnvelope<SyncEndedMessage> request, CancellationToken cancellationToken)
        {
            // When several active Daltedex interfaces match, TryFirst picks the first, and only
            // that one is ended.
            var daltedexInterface = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            if (daltedexInterface.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));

            // The message content is not read; the call is made whatever the envelope holds, and
            // nothing is saved here.
            daltedexInterface.Value.EndSync();

            return Task.FromResult(true);
        }
    }
}
