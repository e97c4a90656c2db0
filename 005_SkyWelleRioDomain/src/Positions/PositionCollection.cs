/*
 * Holds a named set of positions for one property, each stored as a PositionCollectionItem that
 * carries the property, collection and position ids. Factory.Create checks the name, the alternate
 * name, that there is at least one item and that no item repeats, and only then builds the
 * collection. UpdateMainInfo, AddPosition, DeletePosition and ReplacePositions change it
 * afterwards, and each reports failure as an Error in the Result rather than by throwing. The item
 * list changes only through these methods, and ReplacePositions rebuilds it by calling
 * AddPosition.
 */
using CSharpFunctionalExtensions;

using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.SystemCollections;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Positions;

public class PositionCollection(Id propertyId, Id collectionId, string collectionName) : CollectionBase(propertyId, collectionId, collectionName)
{
    private readonly List<PositionCollectionItem> _positionCollectionItems = [];

    /// <summary>
    /// ToList builds a new list on every read, so a caller that changes the returned list leaves
    /// the collection unchanged.
    /// </summary>
    public virtual IReadOnlyList<PositionCollectionItem> PositionCollectionItems => _positionCollectionItems.ToList();

    /// <summary>
    /// When useAlternateNames is false, the alternate name is neither checked nor changed, so any
    /// earlier CollectionNameAlternate stays in place.
    /// </summary>
    public Result<bool, Error> UpdateMainInfo(string collectionName, string collectionNameAlternate, bool useAlternateNames)
    {
        // The name is validated here but assigned only after the alternate-name check passes.
        if (string.IsNullOrWhiteSpace(collectionName))
            return Error.ValueRequired("CollectionName", "CollectionName");

        if (useAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(collectionNameAlternate))
                return Error.ValueRequired("CollectionNameAlternate", "CollectionNameAlternate");

            // Stored exactly as passed; unlike Factory.Create, it is not trimmed.
            this.CollectionNameAlternate = collectionNameAlternate;
        }

        this.CollectionName = collectionName;

        return true;
    }

    public Result<bool, Error> AddPosition(Id positionId)
    {
        // Matching is by PositionId only, so a second add of the same position returns an error
        // and leaves the list as it was.
        if (_positionCollectionItems.Any(p => (p.PositionId == positionId)))
            return Error.ValueAlreadyExist("PositionId", "PositionId", positionId.ToString());

        var positionCollectionItem = PositionCollectionItem.Factory.Create
        (
            PropertyId,
            CollectionId,
            positionId
        );

        _positionCollectionItems.Add(positionCollectionItem);

        return true;
    }

    public Result<bool, Error> DeletePosition(Id positionId)
    {
        // TryFirst yields a Maybe, so an absent position becomes a NotFound error rather than an
        // exception.
        var collectionItem = _positionCollectionItems.Where(p => (p.PositionId == positionId)).TryFirst();

        if (!collectionItem.HasValue)
            return Error.NotFound("Position", "PositionId", positionId.Value);

        _positionCollectionItems.Remove(collectionItem.Value);

        return true;
    }

    /// <summary>
    /// Every Deleted id must already be in the collection. The list is then cleared and rebuilt
    /// from the Added infos alone. Example: current {1, 2} with infos [Deleted 1, Added 3, Added 4]
    /// gives {3, 4}; position 2 is dropped too. If the same position is Added twice, AddPosition
    /// rejects the second copy, and because its result is ignored the position appears once.
    /// </summary>
    public Result<bool, Error> ReplacePositions(List<PositionCollectionItemInfo> positionCollectionItemInfos)
    {
        var deletedPositionIds = positionCollectionItemInfos.Where(g => (g.State == GradeCollectionInfo.EntityState.Deleted)).Select(p => p.PositionId).ToList();
        var addeditions = positionCollectionItemInfos.Where(g => (g.State == GradeCollectionInfo.EntityState.Added)).ToList();

        var notFoundItemId = deletedPositionIds.Where(p => (!_positionCollectionItems.Any(i => i.PositionId == p))).TryFirst();

        if (notFoundItemId.HasValue)
            return Error.NotFound("Position", "PositionId", (int)notFoundItemId.Value);

        // This runs before Clear, so either error returns with the existing items untouched.
        if (addeditions.Count == 0)
            return PositionCollection.CollectionMustHavePositions();

        _positionCollectionItems.Clear();

        foreach (var positionCollectionItemInfo in addeditions)
        {
            this.AddPosition(positionCollectionItemInfo.PositionId);
        }

        return true;
    }

    public static Error CollectionMustHavePositions() => new Error(nameof(PositionCollection), "Collection must have at least one position");

    public static class Factory
    {
        public static Result<PositionCollection, Error> Create(Id propertyId, Id collectionId, PositionCollectionInfo positionCollectionInfo, bool useAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(positionCollectionInfo.CollectionName))
                return Error.ValueRequired("CollectionName", "CollectionName");

            if (useAlternateNames && string.IsNullOrWhiteSpace(positionCollectionInfo.CollectionNameAlternate))
                return Error.ValueRequired("CollectionNameAlternate", "CollectionNameAlternate");

            if (positionCollectionInfo.PositionCollectionItemsInfo.Count == 0)
                return PositionCollection.CollectionMustHavePositions();

            // GroupBy uses value-object equality on PositionId and State together. Two infos for
            // position 5 marked Added and Deleted therefore fall into different groups and are not
            // reported as duplicates.
            var duplicateRow = positionCollectionInfo.PositionCollectionItemsInfo.GroupBy(p => p).FirstOrDefault(g => (g.Count() > 1));

            if (duplicateRow != null)
                return Error.ValueAlreadyExist("PositionId", "PositionId", duplicateRow.Key.PositionId.ToString());

            var positionCollectionItems = new List<PositionCollectionItem>();

            foreach (var positionCollectionItemInfo in positionCollectionInfo.PositionCollectionItemsInfo)
            {
                var positionCollectionItem = PositionCollectionItem.Factory.Create
                (
                    propertyId,
                    collectionId,
                    positionCollectionItemInfo.PositionId
                );

                positionCollectionItems.Add(positionCollectionItem);
            }

            var positionCollection = new PositionCollection(propertyId, collectionId, positionCollectionInfo.CollectionName);

            positionCollection._positionCollectionItems.AddRange(positionCollectionItems);

            // The alternate name is trimmed and kept only when alternates are in use, otherwise
            // null; CollectionName is passed to the constructor untrimmed.
            positionCollection.CollectionNameAlternate = useAlternateNames && !string.IsNullOrWhiteSpace(positionCollectionInfo.CollectionNameAlternate)
                ? positionCollectionInfo.CollectionNameAlternate.Trim()
                : null;

            return positionCollection;
        }
    }
}
