/*
 * Creates a new position collection for a property and returns its per-property collection id.
 * Handle first reads cluster preferences, whose UseAlternateNames flag decides both whether
 * ValidatePositionCollection demands a unique alternate name and how the domain factory builds the
 * collection. Validation, the property check, id allocation and factory creation run in that
 * order, and the first failure becomes the Error of the result. The work is synchronous: results
 * are wrapped with Task.FromResult and the cancellation token is never consulted.
 */
using System;
using System.Linq;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Positions.Commands;

public static partial class AddPositionCollection
{

    /// <summary>
    /// Immutable command carrying the target property and the collection data; the private
    /// constructor means it can only be built through Create.
    /// </summary>
    public sealed class Command : ICommand<Result<int, Error>>
    {
        private Command(Id propertyId, PositionCollectionInfo positionCollectionInfo)
        {
            PropertyId = propertyId;
            PositionCollectionInfo = positionCollectionInfo;
        }

        public Id PropertyId { get; private set; }
        public PositionCollectionInfo PositionCollectionInfo { get; private set; }

        public static Command Create(Id propertyId, PositionCollectionInfo positionCollectionInfo) => new Command(propertyId, positionCollectionInfo);

    }

    public sealed partial class Handler : IRequestHandler<CommandEnvelope<Command, Result<int, Error>>, Result<int, Error>>
    {
        private readonly IRepository<PositionCollection> _positionCollectionRepo;
        private readonly IReadOnlyRepository<PositionCollection> _positionCollectionReadRepo;
        private readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        /// <summary>
        /// .ctor
        /// </summary>
        public Handler(IRepository<PositionCollection> positionCollectionRepo
          , IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo
          , IReadOnlyRepository<PositionCollection> positionCollectionReadRepo
          , IReadOnlyRepository<Position> positionReadRepo
          , GetClusterPreferences getClusterPreferences)
        {
            _positionCollectionRepo = positionCollectionRepo;
            _propertyReadRepo = propertyReadRepo;
            _positionCollectionReadRepo = positionCollectionReadRepo;
            _positionReadRepo = positionReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// Validates, builds the collection with the next collection id of the property and hands
        /// it to the repository; nothing is saved here.
        /// </summary>
        public Task<Result<int, Error>> Handle(CommandEnvelope<Command, Result<int, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // Preferences are read before validation because the alternate-name rules depend on
            // them; a failure here ends the command before any repository is queried.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<int, Error>>(clusterPreferences.Error);

            var useAlternateNames = clusterPreferences.Value.UseAlternateNames;

            var validationResult = ValidatePositionCollection(command, useAlternateNames);
            if (validationResult.IsFailure)
                return Task.FromResult<Result<int, Error>>(validationResult.Error);

            // The property check comes only after validation, so a validation error takes
            // precedence over a missing property.
            if (!_propertyReadRepo.GetAll().Any(property => property.PropertyId == command.PropertyId))
                return Task.FromResult<Result<int, Error>>(Error.NotFound(nameof(Domain.Properties.Property), nameof(Domain.Properties.Property.PropertyId), (int)command.PropertyId));

            // Collection ids are numbered per property: the filter limits the id lookup to this
            // property's collections, and the selector names CollectionId as the value to advance.
            var collectionId = _positionCollectionRepo.GetNextId(c => c.CollectionId, c => c.PropertyId == command.PropertyId);

            var positionCollection = PositionCollection.Factory.Create(command.PropertyId, collectionId, command.PositionCollectionInfo, useAlternateNames);
            if (positionCollection.IsFailure)
                return Task.FromResult<Result<int, Error>>(positionCollection.Error);

            _positionCollectionRepo.Add(positionCollection.Value);

            // The int returned is the new CollectionId cast from Id; the created entity itself is
            // not returned.
            return Task.FromResult<Result<int, Error>>((int)collectionId);
        }

        /// <summary>
        /// Returns the first broken rule in this order: duplicate name, missing alternate name,
        /// duplicate alternate name, unknown added position. The true value on success carries
        /// nothing beyond success, and Handle only checks IsFailure.
        /// </summary>
        private Result<bool, Error> ValidatePositionCollection(Command command, bool useAlternateNames)
        {

            // Uniqueness is case-insensitive and scoped to the property: the incoming name is
            // trimmed and lowered while stored names are only lowered, so "  Front Desk " matches
            // a stored "front desk" and is rejected.
            bool existingCollectionName = _positionCollectionReadRepo.GetAll()
                .Where(p => p.PropertyId == command.PropertyId)
                .Any(p => p.CollectionName.ToLower() == command.PositionCollectionInfo.CollectionName.Trim().ToLower());


            if (existingCollectionName)
                return Error.ValueAlreadyExist(nameof(command.PositionCollectionInfo.CollectionName)
                    , nameof(command.PositionCollectionInfo.CollectionName), command.PositionCollectionInfo.CollectionName);

            if (useAlternateNames)
            {
                // With alternate names on, a blank or whitespace-only alternate name is refused
                // before its uniqueness is checked.
                if (string.IsNullOrWhiteSpace(command.PositionCollectionInfo.CollectionNameAlternate))
                    return Error.ValueRequired(nameof(command.PositionCollectionInfo.CollectionNameAlternate), nameof(command.PositionCollectionInfo.CollectionNameAlternate));

                // Same comparison as for the main name; collections stored without an alternate
                // name are skipped by the null guard.
                bool existingAlternateCollectionName = _positionCollectionReadRepo.GetAll()
                        .Where(p => p.PropertyId == command.PropertyId)
                        .Any(p => p.CollectionNameAlternate != null
                            && p.CollectionNameAlternate.ToLower() == command.PositionCollectionInfo.CollectionNameAlternate.Trim().ToLower());

                if (existingAlternateCollectionName)
                    return Error.ValueAlreadyExist(nameof(command.PositionCollectionInfo.CollectionNameAlternate)
                        , nameof(command.PositionCollectionInfo.CollectionNameAlternate), command.PositionCollectionInfo.CollectionNameAlternate);
            }

            // Validate positions
            var positionIds = command.PositionCollectionInfo.PositionCollectionItemsInfo
                .Where(g => g.State == Domain.Grades.GradeCollectionInfo.EntityState.Added)
                .Select(p => p.PositionId)
                .ToList();

            // Only items in the Added state are checked. The position lookup is skipped when there
            // are none, and each requested id must belong to this same property.
            if (positionIds.Any())
            {
                var existingPositions = _positionReadRepo.GetAll()
                    .Where(position => position.PropertyId == command.PropertyId && positionIds.Contains(position.PositionId))
                    .Select(position => position.PositionId)
                    .ToList();

                // Ids that were requested but not found: for example, requested [3, 7, 9] against
                // existing [3, 9] leaves [7], so NotFound is reported for 7. When several ids are
                // missing, only the first is reported.
                var notExistsPosition = positionIds.Where(i => !existingPositions.Contains(i));

                if (notExistsPosition.TryFirst().HasValue)
                    return Error.NotFound(nameof(Position), nameof(Position.PositionId), (int)notExistsPosition.TryFirst().Value);
            }

            return true;
        }
    }
}
