using System.Text.Json.Serialization;

namespace Sky.NetCore.Model;

/// <summary>
/// Item is 1 and Collection 2; a zero value names neither.
/// </summary>
public enum KeyType
{
    Item = 1,
    Collection = 2
}
