/*
 * Handles a Daltedex "position deactivated" sync notification. It resolves the active interface,
 * then the property mapping, then the position mapping, and passes the mapped property id and
 * position id to DeactivatePosition. Every failure, whether in a lookup or in the deactivation,
 * becomes a faulted Task that carries only the error message. Unlike activation, this handler
 * never loads the Position itself.
 */
using MediatR;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class PositionDeactivatedEvent
{
    #region EventHandler

    /// <summary>
    /// MediatR routes EventEnvelope notifications that carry a PositionDeactivatedMessage to this
    /// handler.
    /// </summary>
    public sealed class Handler : INotificationHandler<EventEnvelope<SyncMessages.PositionDeactivatedMessage>>
    {
        private readonly IRepository<Position> _positionRepo;
        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
        /// <summary>
        /// Performs the actual deactivation, so this handler's rules for when a position may be
        /// deactivated are left to it.
        /// </summary>
        private DeactivatePosition _deactivatePosition;

        public Handler(
            IRepository<Position> positionRepo,
            IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo, 
            DeactivatePosition deactivatePosition)
        {
            _positionRepo = positionRepo;
            _interfaceReadRepo = interfaceReadRepo;
            _deactivatePosition = deactivatePosition;
        }

        public Task Handle(EventEnvelope<SyncMessages.PositionDeactivatedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;

            // The same lookup order as the other sync events: the active Daltedex interface, then the
            // property mapping, then the position mapping.
            var interfaceValue = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            if (interfaceValue.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound(nameof(Domain.Interfaces.Interface), nameof(Domain.Interfaces.Interface), InterfaceType.Daltedex).Message));

            // An inactive property mapping is rejected with InvalidEntityState, while an unknown
            // code falls through to NotFound below.
            var property = interfaceValue.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            if (property.HasValue && property.Value.IsActive == false)
                return Task.FromException(new Exception(Error.InvalidEntityState(nameof(InterfaceProperty), request_.PropertyCode, nameof(InterfaceProperty.MappingCode)).Message));

            if (property.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), request_.PropertyCode).Message));

            // As in activation, the position code must already be mapped under the matched
            // property. Otherwise the event fails with NotFound.
            var position = property.Value.InterfacePositions.Where(f => f.MappingCode == request_.PositionCode).TryFirst();
            if (position.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound(nameof(InterfacePositionMappings), nameof(InterfacePositionMappings), request_.PositionCode).Message));
            
            // Passes the PropertyId stored on the position mapping itself, together with its
            // PositionId.
            var positionOperation = _deactivatePosition.Handle(position.Value.PropertyId, position.Value.PositionId);
            // Only the message survives. The Error object is wrapped in a plain Exception, so
            // callers cannot tell its kind.
            if (positionOperation.IsFailure)
                return Task.FromException(new Exception(positionOperation.Error.Message));
            
            // Reaching this line means the lookups and the deactivation all succeeded, and the
            // bool value is not exposed through the Task signature.
            return Task.FromResult(true);
        }
    }

    #endregion
}
