/*
 * Adds an existing position to an existing position collection of the same property. Handle checks
 * that the position belongs to the property, then loads the collection by property and collection
 * id through a specification. It lets the collection's AddPosition apply the domain rules and
 * passes that method's failure through unchanged. Nothing is added to or saved through the
 * repository here; the change is made on the loaded collection, and true is returned on success.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Positions.Commands;

public static class AddPositionToCollectionCommand
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(Id propertyId, Id positionId, Id collectionId)
        {
            PropertyId = propertyId;
            CollectionId = collectionId;
            PositionId = positionId;
        }

        public Id PropertyId { get; set; }
        public Id CollectionId { get; set; }
        public Id PositionId { get; set; }

        /// <summary>
        /// The parameters take position before collection, unlike the property order. All three are
        /// Id, so a call with swapped arguments still compiles.
        /// </summary>
        public static Command Create(Id propertyId, Id positionId, Id collectionId) => new Command(propertyId, positionId, collectionId);
    }

    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<PositionCollection> _positionCollectionRepo;
        private readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        /// <summary>
        /// .ctor
        /// </summary>
        public Handler(IRepository<PositionCollection> positionCollectionRepo
          , IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo
          , IReadOnlyRepository<Position> positionReadRepo
          , GetClusterPreferences getClusterPreferences)
        {
            _positionCollectionRepo = positionCollectionRepo;
            _propertyReadRepo = propertyReadRepo;
            _positionReadRepo = positionReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // The position must match both ids, so a position id that exists only under another
            // property counts as not found.
            var position = _positionReadRepo.GetAll().FirstOrDefault(pos => pos.PropertyId == command.PropertyId
                && pos.PositionId == command.PositionId);

            if (position is null)
                return Task.FromResult((Result<bool, Error>)Error.NotFound(nameof(Position), nameof(Position.PositionId), (int)command.PositionId));

            // TryFirst turns an empty match into a Maybe with no value, which the next check
            // handles.
            var maybePositionCollection = _positionCollectionRepo.Find(new PositionCollectionPKSpecificationWithItems(command.PropertyId, command.CollectionId)).TryFirst();

            // The NotFound value combines both keys as "{PropertyId} - {CollectionId}", because
            // the collection key spans the property and the collection.
            if (maybePositionCollection.HasNoValue)
                return Task.FromResult((Result<bool, Error>)Error.NotFound("positionCollection", nameof(PositionCollection.CollectionId), $"{command.PropertyId} - {command.CollectionId}"));

            // Any rule about which positions may be added is left to AddPosition; its Error is
            // returned as is.
            var operationResult = maybePositionCollection.Value.AddPosition(command.PositionId);

            if (operationResult.IsFailure)
                return Task.FromResult((Result<bool, Error>)operationResult.Error);

            return Task.FromResult((Result<bool, Error>)true);
        }
    }
}
