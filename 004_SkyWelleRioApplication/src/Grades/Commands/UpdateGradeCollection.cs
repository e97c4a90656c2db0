/*
 * Handles a request to edit one grade collection of a property. It loads the collection with its
 * items and reads the cluster preferences. It then checks the names and grade ids against the
 * property's other collections and grades, applies item deletions and additions, and updates the
 * names last. Command only carries the ids and the edit info, and Handler receives it wrapped in a
 * CommandEnvelope. Each step yields a Result, and the first failure's Error is returned without
 * running later steps. All work is synchronous, so results are wrapped with Task.FromResult.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Grades.Commands
{
    public static class UpdateGradeCollection
    {
        /// <summary>
        /// The constructor and the setters are private, so Create is the only way to build a
        /// Command, and its values stay fixed afterwards.
        /// </summary>
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            private Command(Id propertyId, Id collectionId, GradeCollectionInfo gradeCollectionInfo)
            {
                PropertyId = propertyId;
                CollectionId = collectionId;
                GradeCollectionInfo = gradeCollectionInfo;
            }

            public Id PropertyId { get; private set; }
            public Id CollectionId { get; private set; }
            public GradeCollectionInfo GradeCollectionInfo { get; private set; } = null!;

            public static Command Create(Id propertyId, Id collectionId, GradeCollectionInfo gradeCollectionInfo)
            {
                return new Command(propertyId, collectionId, gradeCollectionInfo);
            }
        }

        public sealed class Handler(
            IRepository<GradeCollection> gradeCollectionRepo,
            IReadOnlyRepository<GradeCollection> gradeCollectionReadRepo,
            IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo,
            IReadOnlyRepository<Domain.Grades.Grade> gradeReadRepo,
            GetClusterPreferences getClusterPreferences)
            : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            private readonly IRepository<GradeCollection> _gradeCollectionRepo = gradeCollectionRepo;
            private readonly IReadOnlyRepository<GradeCollection> _gradeCollectionReadRepo = gradeCollectionReadRepo;
            private readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo = propertyReadRepo;
            private readonly IReadOnlyRepository<Domain.Grades.Grade> _gradeReadRepo = gradeReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences = getClusterPreferences;

            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;

                // The specification loads the items with the collection, so GradeCollectionItems
                // is filled for the count comparison and the delete and add calls below. TryFirst
                // yields an empty Maybe when nothing matches, which leads to the NotFound error.
                var gradeCollection = _gradeCollectionRepo.Find(
                    new GradeCollectionPKSpecificationWithItems(command.PropertyId, command.CollectionId)).TryFirst();

                if (gradeCollection.HasNoValue)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound("GradeCollection", nameof(GradeCollection), $"{command.PropertyId} - {command.CollectionId}"));

                var preferences = _getClusterPreferences.GetData();
                if (preferences.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(preferences.Error);

                // Validation runs before any change to the loaded collection, so a rejected
                // request leaves the entity untouched.
                var validationResult = CanHandle(command, preferences.Value.UseAlternateNames);
                if (validationResult.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(validationResult.Error);

                var updateResult = Result.Success<bool, Error>(true);

                var deletedItems = command.GradeCollectionInfo.GradeCollectionItemsInfo
                    .Where(g => g.State == GradeCollectionInfo.EntityState.Deleted)
                    .ToList();

                var newItems = command.GradeCollectionInfo.GradeCollectionItemsInfo
                    .Where(g => g.State == GradeCollectionInfo.EntityState.Added)
                    .ToList();

                // When the request deletes as many items as the collection holds, the whole item
                // list goes to ReplaceGrades in one call, including any Added entries. For
                // example, 3 stored items and 3 items marked Deleted take this branch. A
                // collection with 0 items and no deletions also lands here, since 0 equals 0.
                if (deletedItems.Count == gradeCollection.Value.GradeCollectionItems.Count)
                {
                    updateResult = gradeCollection.Value.ReplaceGrades(command.GradeCollectionInfo.GradeCollectionItemsInfo.ToList());
                    if (updateResult.IsFailure)
                        return Task.FromResult<Result<bool, Error>>(updateResult.Error);
                }
                else
                {
                    // In this branch only Deleted and Added items cause calls. Deletions run
                    // first, then additions, each stopping at the first failure.
                    foreach (var item in deletedItems)
                    {
                        updateResult = gradeCollection.Value.DeleteGrade(item.GradeId);
                        if (updateResult.IsFailure)
                            return Task.FromResult<Result<bool, Error>>(updateResult.Error);
                    }

                    foreach (var item in newItems)
                    {
                        updateResult = gradeCollection.Value.AddGrade(item.GradeId);
                        if (updateResult.IsFailure)
                            return Task.FromResult<Result<bool, Error>>(updateResult.Error);
                    }
                }
                // This check runs after the edits, so the rule applies to the resulting item set,
                // whichever branch produced it.
                if(gradeCollection.Value.GradeCollectionItems.Count == 0)
                {
                    return Task.FromResult<Result<bool, Error>>(GradeCollection.CollectionMustHaveGrades());
                }
                // The names are applied last, once the grades are settled. The preference flag is
                // passed on, so the entity knows whether the alternate name is in use.
                updateResult = gradeCollection.Value.UpdateMainInfo(
                    command.GradeCollectionInfo.CollectionName,
                    command.GradeCollectionInfo.CollectionNameAlternate,
                    preferences.Value.UseAlternateNames);

                if (updateResult.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(updateResult.Error);

                return Task.FromResult<Result<bool, Error>>(true);
            }

            /// <summary>
            /// Validates the request against stored data without changing anything. In order, it
            /// checks the name, then the alternate name when enabled, then duplicate items, and
            /// then whether the grades exist.
            /// </summary>
            private Result<bool, Error> CanHandle(Command command, bool useAlternateNames)
            {
                // The query covers the property's other collections. The current one is excluded,
                // so keeping its own name is not a clash.
                var query = _gradeCollectionReadRepo
                    .Find(new GradeCollectionByPropertySpecification(command.PropertyId))
                    .Where(x => x.CollectionId != command.CollectionId);

                // Check CollectionName
                if (query.Any(g => g.CollectionName.ToLower() == command.GradeCollectionInfo.CollectionName.Trim().ToLower()))
                    return Error.ValueAlreadyExist(nameof(command.GradeCollectionInfo.CollectionName), nameof(command.GradeCollectionInfo.CollectionName), command.GradeCollectionInfo.CollectionName);

                // The alternate name is only required and checked for clashes when the cluster
                // preferences enable it.
                if (useAlternateNames)
                {
                    // Validate CollectionNameAlternate
                    if (string.IsNullOrWhiteSpace(command.GradeCollectionInfo.CollectionNameAlternate))
                        return Error.ValueRequired(nameof(command.GradeCollectionInfo.CollectionNameAlternate), nameof(command.GradeCollectionInfo.CollectionNameAlternate));

                    // Stored collections without an alternate name are skipped. As with the main
                    // name, the incoming value is trimmed and both sides are lowercased, so "Gold
                    // " matches a stored "gold".
                    if (query.Any(g => g.CollectionNameAlternate != null && g.CollectionNameAlternate.ToLower() == command.GradeCollectionInfo.CollectionNameAlternate.Trim().ToLower()))
                        return Error.ValueAlreadyExist(nameof(command.GradeCollectionInfo.CollectionNameAlternate), nameof(command.GradeCollectionInfo.CollectionNameAlternate), command.GradeCollectionInfo.CollectionNameAlternate);
                }

                // Duplicate grades
                var duplicatedGrades = command.GradeCollectionInfo.GradeCollectionItemsInfo
                    .GroupBy(g => g)
                    .FirstOrDefault(g => g.Count() > 1);

                // GroupBy uses the item objects themselves as keys, so what counts as a duplicate
                // follows that type's equality. The GradeId of the first group with more than one
                // member is reported.
                if (duplicatedGrades != null)
                    return Error.ValueAlreadyExist(nameof(duplicatedGrades.Key.GradeId), nameof(duplicatedGrades.Key.GradeId), duplicatedGrades.Key.GradeId.ToString());

                // Deleted items are left out, so only grades that stay in or are added must exist
                // for this property.
                var gradeIds = command.GradeCollectionInfo.GradeCollectionItemsInfo
                    .Where(g => g.State != GradeCollectionInfo.EntityState.Deleted)
                    .Select(g => g.GradeId)
                    .ToList();

                if (gradeIds.Any())
                {
                    // Only grades of the same property count, so an id from another property is
                    // treated as missing. For example, ids [5, 7] with only 5 stored for this
                    // property give NotFound for 7.
                    var existingGrades = _gradeReadRepo.GetAll()
                        .Where(grade => grade.PropertyId == command.PropertyId && gradeIds.Contains(grade.GradeId))
                        .Select(grade => grade.GradeId)
                        .ToList();

                    var missingGrade = gradeIds.Where(g => !existingGrades.Contains(g)).TryFirst();
                    if (missingGrade.HasValue)
                        return Error.NotFound(nameof(Grade), nameof(Grade.GradeId), missingGrade.Value);
                }

                return Result.Success<bool, Error>(true);
            }

        }
    }
}
