/*
 * Removes the AdminUnitLevel named by a level-deleted sync message. Handle finds the active
 * Daltedex interface and the interface property whose MappingCode equals the message's
 * PropertyCode, in the same way as the level-added handler. It then looks up the level by that
 * property's PropertyId and the message's LevelNumber and removes it from the repository. If any
 * lookup fails, the call ends with a faulted task whose exception carries the Error message, and
 * nothing is removed.
 */
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;
using CSharpFunctionalExtensions;
using MediatR;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class AdminUnitLevelDeletedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<AdminUnitLevelDeletedMessage>>
    {
        #region Props

        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
        private IRepository<AdminUnitLevel> _adminUnitLevelRepo;

        #endregion

        #region Ctor

        public Handler(
            IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo,
            IRepository<AdminUnitLevel> adminUnitLevelRepo)
        {
            _interfaceReadRepo = interfaceReadRepo;
            _adminUnitLevelRepo = adminUnitLevelRepo;
        }

        #endregion

        public Task Handle(EventEnvelope<AdminUnitLevelDeletedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;

            var daltedexInterface =
                _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(Domain.Interfaces.InterfaceType.Daltedex)).TryFirst();

            if (daltedexInterface.HasNoValue)
                return Task.FromException(
                    new Exception(Error.NotFound(nameof(Domain.Interfaces.Interface),
                        nameof(Domain.Interfaces.Interface), Domain.Interfaces.InterfaceType.Daltedex).Message));

            var adminUnitLevel = daltedexInterface.Value.InterfaceProperties
                     .Where(f => f.MappingCode == request_.PropertyCode).TryFirst();

            // An inactive property gives InvalidEntityState and a missing one gives NotFound, so a
            // deletion for a disabled mapping is refused instead of being ignored.
            if (adminUnitLevel.HasValue && adminUnitLevel.Value.IsActive is false)
                return Task.FromException(
                    new Exception(Error.InvalidEntityState(nameof(Domain.Interfaces.InterfaceProperty),
                        request_.PropertyCode,
                        nameof(Domain.Interfaces.InterfaceProperty.MappingCode)).Message));
            else if (adminUnitLevel.HasNoValue)
                return Task.FromException(
                    new Exception(Error.NotFound(nameof(Domain.Interfaces.InterfaceProperty),
                        nameof(Domain.Interfaces.InterfaceProperty),
                        request_.PropertyCode).Message));

            // Both the property id and the level number form the lookup key. For property 7 and
            // level 2, a missing row is reported with the key text "7 - 2".
            var findResult = _adminUnitLevelRepo.Find(new AdminUnitLevelPKSpecification(adminUnitLevel.Value.PropertyId, request_.LevelNumber)).TryFirst();
            if (findResult.HasNoValue)
                return Task.FromException(
                   new Exception(Error.NotFound(nameof(AdminUnitLevel),
                       nameof(AdminUnitLevel), $"{adminUnitLevel.Value.PropertyId} - {request_.LevelNumber}").Message));

            // Only the repository's Remove is called; the handler commits nothing afterwards.
            _adminUnitLevelRepo.Remove(findResult.Value);

            return Task.FromResult(true);
        }
    }
}
