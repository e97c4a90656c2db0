/*
 * Carries the input for PositionCollection.Factory.Create: the collection name, the alternate name
 * and the list of item infos.
 */
using CSharpFunctionalExtensions;

namespace Sky.WelleRio.Domain.Positions;

public class PositionCollectionInfo : ValueObject
{
    public List<PositionCollectionItemInfo> PositionCollectionItemsInfo { get; private set; } = [];

    public PositionCollectionInfo(string collectionName, string collectionNameAlternate, List<PositionCollectionItemInfo> positionCollectionItemsInfo)
    {
        this.CollectionName = collectionName;
        this.CollectionNameAlternate = collectionNameAlternate;

        // The list reference is kept as given, not copied, so later changes to the caller's list
        // show up here.
        PositionCollectionItemsInfo = positionCollectionItemsInfo;
    }

    public string CollectionName { get; private set; }
    public string CollectionNameAlternate { get; private set; }

    public static PositionCollectionInfo Create(string collectionName, string collectionNameAlternate, List<PositionCollectionItemInfo> positionCollectionItemsInfo)
    {
        return new PositionCollectionInfo(collectionName, collectionNameAlternate, positionCollectionItemsInfo);
    }

    /// <summary>
    /// Equality looks only at the two names. Two infos with the same names but different items
    /// compare equal.
    /// </summary>
    protected override IEnumerable<IComparable> GetEqualityComponents()
    {
        yield return CollectionName;
        yield return CollectionNameAlternate;
    }
}
