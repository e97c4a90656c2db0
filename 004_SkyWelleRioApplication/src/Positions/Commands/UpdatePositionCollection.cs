/*
 * Updates one stored position collection under a property: it validates the requested name,
 * alternate name and submitted member entries, changes the collection's members, then writes the
 * new names onto it. Command only carries the property id, collection id and submitted info, and
 * Handler does all the work. Handle loads the collection and the cluster preferences, runs
 * CanHandle before touching anything, then applies the member changes and the name update,
 * stopping at the first failure. Every outcome is returned as a Result with an Error rather than
 * thrown, wrapped in an already completed Task.
 */
using System.Linq.Expressions;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.SystemCollections;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Helper;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Positions.Commands;

public static class UpdatePositionCollection
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        /// <summary>
        /// The constructor is private, so Create is the only way for other code to build a Command.
        /// </summary>
        private Command(Id propertyId, Id collectionId, PositionCollectionInfo positionCollectionInfo)
        {
            PropertyId = propertyId;
            CollectionId = collectionId;
            PositionCollectionInfo = positionCollectionInfo;
        }

        /// <summary>
        /// The null-forgiving initializer only silences the nullable warning; the constructor
        /// always assigns the property.
        /// </summary>
        public PositionCollectionInfo PositionCollectionInfo { get; private set; } = null!;
        public Id PropertyId { get; private set; }
        public Id CollectionId { get; private set; }

        #region AppCode

        public static Command Create(Id propertyId, Id collectionId, PositionCollectionInfo positionCollectionInfo)
        {
            return new Command(propertyId, collectionId, positionCollectionInfo);
        }

        #endregion
    }

    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<PositionCollection> _positionCollectionRepo;
        private readonly IReadOnlyRepository<PositionCollection> _positionCollectionReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IRepository<PositionCollection> positionCollectionRepo,
            IReadOnlyRepository<PositionCollection> positionCollectionReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo,
            IReadOnlyRepository<Position> positionReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _positionCollectionRepo = positionCollectionRepo;
            _positionCollectionReadRepo = positionCollectionReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _positionReadRepo = positionReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request,
            CancellationToken cancellationToken)
        {
            var command = request.Command;
            // The collection is looked up by property id and collection id together; TryFirst
            // turns the query into a Maybe that is empty when nothing matches.
            var positionCollection = _positionCollectionRepo
                .Find(new PositionCollectionPKSpecificationWithItems(command.PropertyId, command.CollectionId))
                .TryFirst();

            // A missing collection returns NotFound with both ids joined by " - " as the reported
            // value.
            if (positionCollection.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(
                    Error.NotFound(nameof(PositionCollection), nameof(PositionCollection),
                        command.PropertyId + " - " + command.CollectionId));

            // Preferences are read once and the same UseAlternateNames flag is passed to both
            // CanHandle and UpdateMainInfo, so validation and the update agree on whether
            // alternate names apply.
            var clusterPreferences = _getClusterPreferences.GetData();

            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<bool, Error>>(clusterPreferences.Error);

            // All checks run before any member is changed, so a failed check leaves the loaded
            // collection untouched.
            var canHandleResult = CanHandle(command, clusterPreferences.Value.UseAlternateNames);

            if (canHandleResult.IsFailure)
                return Task.FromResult<Result<bool, Error>>(canHandleResult.Error);

            // The result starts as success so that a request with no entries to delete or add
            // still reaches the later steps.
            var result = Result.Success<bool, Error>(true);

            var existingPositionCollectionItemsInfo = command.PositionCollectionInfo
                .PositionCollectionItemsInfo.Where(g => g.State == Sky.WelleRio.Domain.Grades.GradeCollectionInfo.EntityState.Deleted)
                .ToList();

            var addedPositionCollectionItemsInfo = command.PositionCollectionInfo
                .PositionCollectionItemsInfo.Where(g => g.State == Sky.WelleRio.Domain.Grades.GradeCollectionInfo.EntityState.Added)
                .ToList();

            // When the count of Deleted entries equals the collection's current member count,
            // the whole submitted list, Added and Deleted alike, is handed over to replace the
            // members in one step.
            if (existingPositionCollectionItemsInfo.Count == positionCollection.Value.PositionCollectionItems.Count)
            {
                // Example: a collection with 3 members and a request with 3 Deleted and 2 Added
                // entries takes this branch, and all 5 entries go to ReplacePositions.
                result = positionCollection.Value.ReplacePositions(command.PositionCollectionInfo
                    .PositionCollectionItemsInfo.ToList());
                if (result.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(result.Error);
            }
            else
            {
                // Otherwise each entry marked Deleted is passed to DeletePosition, and only
                // after all deletions succeed are the Added entries added, so a failure part way
                // stops further changes from being applied.
                foreach (var positionCollectionItemInfo in existingPositionCollectionItemsInfo)
                {
                    // Example: with 3 members, 1 Deleted and 2 Added entries take this branch
                    // instead: one removal, then two additions, for 4 members.
                    result = positionCollection.Value.DeletePosition(positionCollectionItemInfo.PositionId);
                    if (result.IsFailure)
                        return Task.FromResult<Result<bool, Error>>(result.Error);
                }

                foreach (var positionCollectionItemInfo in addedPositionCollectionItemsInfo)
                {
                    result = positionCollection.Value.AddPosition(positionCollectionItemInfo.PositionId);
                    if (result.IsFailure)
                        return Task.FromResult<Result<bool, Error>>(result.Error);
                }
            }

            // This runs after the member changes, so a request that removes every member without
            // adding any is rejected here, even though the in-memory collection has already been
            // changed.
            if (positionCollection.Value.PositionCollectionItems.Count == 0)
                return Task.FromResult<Result<bool, Error>>(PositionCollection.CollectionMustHavePositions());

            // The names are updated only after the members pass, and the submitted names are
            // passed as given, not trimmed.
            result = positionCollection.Value.UpdateMainInfo(command.PositionCollectionInfo.CollectionName,
                command.PositionCollectionInfo.CollectionNameAlternate, clusterPreferences.Value.UseAlternateNames);

            if (result.IsFailure)
                return Task.FromResult<Result<bool, Error>>(result.Error);

            // Success carries true; callers learn of problems only through the Error side.
            return Task.FromResult<Result<bool, Error>>(true);
        }

        /// <summary>
        /// Runs the checks in a fixed order and returns the first failure: unique name, then the
        /// alternate name when alternate names are on, then no repeated items, then every Added
        /// position existing under the property.
        /// </summary>
        private Result<bool, Error> CanHandle(Command command, bool useAlternateNames)
        {
            // CollectionNameUnique
            var existingPositionCollectionsQuery = _positionCollectionReadRepo
                .Find(new PositionCollectionByPropertySpecification(command.PropertyId))
                .Where(x => x.CollectionId != command.CollectionId);

            // The stored name is lowered but not trimmed, while the submitted name is trimmed and
            // lowered; for example, a submitted " Kitchen " clashes with a stored "kitchen".
            var anyNameCollection =
                existingPositionCollectionsQuery.Any(x =>
                    x.CollectionName.ToLower() == command.PositionCollectionInfo.CollectionName.Trim().ToLower());

            if (anyNameCollection)
                return Error.ValueAlreadyExist(nameof(command.PositionCollectionInfo.CollectionName),
                    nameof(command.PositionCollectionInfo.CollectionName),
                    command.PositionCollectionInfo.CollectionName);

            // CollectionNameAlternateUnique
            if (useAlternateNames)
            {
                // When alternate names are on, a missing or whitespace-only alternate name fails
                // before any uniqueness check.
                if (string.IsNullOrWhiteSpace(command.PositionCollectionInfo.CollectionNameAlternate))
                    return Error.ValueRequired(nameof(command.PositionCollectionInfo.CollectionNameAlternate),
                        nameof(command.PositionCollectionInfo.CollectionNameAlternate));

                // Stored collections with no alternate name are skipped, and the same trim and
                // lower rule as the main name applies.
                anyNameCollection =
                    existingPositionCollectionsQuery.Any(x =>
                        x.CollectionNameAlternate != null && x.CollectionNameAlternate.ToLower() ==
                        command.PositionCollectionInfo.CollectionNameAlternate.Trim().ToLower());

                if (anyNameCollection)
                    return Error.ValueAlreadyExist(
                        nameof(command.PositionCollectionInfo.CollectionNameAlternate),
                        nameof(command.PositionCollectionInfo.CollectionNameAlternate),
                        command.PositionCollectionInfo.CollectionNameAlternate);
            }

            // Entries are grouped by the entry itself, so what counts as a repeat depends on the
            // entry type's equality; the first repeated group found is reported by its PositionId.
            var duplicatePositionIds = command.PositionCollectionInfo.PositionCollectionItemsInfo.Select(p => p)
                .GroupBy(p => p)
                .FirstOrDefault(g => g.Count() > 1);

            if (duplicatePositionIds != null)
                return Error.ValueAlreadyExist(nameof(PositionCollectionItemInfo.PositionId),
                    nameof(PositionCollectionItemInfo.PositionId),
                    duplicatePositionIds.Key.PositionId.ToString());

            // Only Added entries are checked against stored positions; Deleted entries are taken
            // to refer to members that already exist.
            var positionIds = command.PositionCollectionInfo.PositionCollectionItemsInfo.Where(g => g.State == Sky.WelleRio.Domain.Grades.GradeCollectionInfo.EntityState.Added)
                .Select(p => p.PositionId)
                .ToList();

            // When there are no Added entries, the position query is skipped.
            if (positionIds.Any())
            {
                // The filter requires the property id to match as well, so an id that exists only
                // under another property is treated as missing.
                IEnumerable<Expression<Func<Position, bool>>> specifications =
                [
                    position =>
                        position.PropertyId == command.PropertyId && positionIds.Contains(position.PositionId)
                ];

                // Only the matching position ids are pulled back into memory for the comparison
                // below.
                var existingPositions = _positionReadRepo
                    .GetAll()
                    .Where(new IdentitySpecification<Position>(specifications))
                    .Select(position => position.PositionId)
                    .ToList();

                // Example: Added ids [5, 7] with only 5 stored returns NotFound for 7; only the
                // first missing id is reported.
                var positionIdDoesNotExist = positionIds.Where(i => existingPositions.Contains(i) == false)
                    .TryFirst();

                if (positionIdDoesNotExist.HasValue)
                    return Error.NotFound(nameof(Position), nameof(PositionCollectionItemInfo.PositionId), positionIdDoesNotExist.Value);
            }

            return Result.Success<bool, Error>(true);
        }
    }
}
