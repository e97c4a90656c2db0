/*
 * Pairs a position state's numeric id with its name for callers.
 */
#region

#endregion

namespace Sky.WelleRio.Application.Positions.Contracts;

public class PositionStateDTO
{
    public int PositionStateId { get; set; }
    public string PositionStateName { get; set; } = null!;
}
