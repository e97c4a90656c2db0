/*
 * Handles a Daltedex "position activated" sync notification by turning the external property code
 * and position code into internal ids through the active Daltedex interface's mappings, loading
 * that position with its grades and calling Activate on it. Each failed lookup returns a faulted
 * Task that carries the error message, so an awaiting caller sees an exception. A successful run
 * returns a completed Task.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static class PositionActivatedEvent
    {
        #region EventHandler

        /// <summary>
        /// MediatR routes EventEnvelope notifications that carry a PositionActivatedMessage to this
        /// handler, and the handler reads only the envelope's Event.
        /// </summary>
        public sealed class Handler : INotificationHandler<EventEnvelope<SyncMessages.PositionActivatedMessage>>
        {
            private readonly IRepository<Position> _positionRepo;
            private readonly IRepository<Domain.Interfaces.Interface> _interfaceRepo;


            public Handler(IRepository<Position> positionRepo, IRepository<Domain.Interfaces.Interface> interfaceRepo)
            {
                _positionRepo = positionRepo;
                _interfaceRepo = interfaceRepo;
            }

            public Task Handle(EventEnvelope<SyncMessages.PositionActivatedMessage> request, CancellationToken cancellationToken)
            {
                var request_ = request.Event;
                // Only the active interface of type Daltedex is used; when none exists the event
                // fails without touching any position.
                var interfaceValue = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
                if (interfaceValue.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound(nameof(Domain.Interfaces.Interface), nameof(Domain.Interfaces.Interface), InterfaceType.Daltedex).Message));

                // Takes the first property mapping whose MappingCode equals the incoming code. An
                // inactive mapping gets InvalidEntityState and a missing one gets NotFound. The
                // two checks are disjoint, so each failing code produces exactly one of these
                // errors.
                var property = interfaceValue.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
                if (property.HasValue && property.Value.IsActive == false)
                    return Task.FromException(new Exception(Error.InvalidEntityState(nameof(InterfaceProperty), request_.PropertyCode, nameof(InterfaceProperty.MappingCode)).Message));

                if (property.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), request_.PropertyCode).Message));

                // The position code is searched only inside the matched property's mappings, so
                // the same code under another property never matches.
                var position = property.Value.InterfacePositions.Where(f => f.MappingCode == request_.PositionCode).TryFirst();

                if (position.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound(nameof(InterfacePositionMappings), nameof(InterfacePositionMappings), request_.PositionCode).Message));

                // Loads the entity through the writable repository and keys it by the mapped
                // PropertyId and PositionId, not by the external codes.
                var entity = _positionRepo
                    .Find(new PositionWithGradesSpecification(property.Value.PropertyId,
                        position.Value.PositionId))
                    .FirstOrDefault();

                // FirstOrDefault can yield null here when the mapped position no longer exists.
                if (entity == null)
                    return Task.FromException(new Exception(Error.NotFound(nameof(Position), nameof(Position), request_.PositionCode).Message));

                // Activate changes the loaded entity. The handler makes no save call of its own.
                entity.Activate();

                // The bool result is not visible to callers, because the method's signature
                // returns a plain Task.
                return Task.FromResult(true);

            }


        }

        #endregion


    }
}
