using System.Text.Json.Serialization;

namespace Sky.NetCore.Model;

/// <summary>
/// Item is 1 and Collection 2; a zero value names neither.
/// </summary>
public enum KeyType
{
    Item = 1,
    Collection = 2,
    // The names callers give to the item and collection keys of grades, positions and rules.
    Individual = Item,
    Position = Item,
    Grade = Item,
    GradeCollection = Collection
}
