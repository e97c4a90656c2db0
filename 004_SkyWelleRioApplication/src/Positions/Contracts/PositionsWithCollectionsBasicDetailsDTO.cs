/*
 * Gives a position's name together with its integer-typed collection item key.
 */
#region

using Sky.NetCore.Model;

#endregion

namespace Sky.WelleRio.Application.Positions.Contracts;

public class PositionsWithCollectionsBasicDetailsDTO
{
    public CollectionItemKey<int> PositionKey { get; set; } = null!;
    public string PositionName { get; set; } = null!;
}
