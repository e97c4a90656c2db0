/*
 * Pairs a position's id with its name for lightweight listings.
 */
namespace Sky.WelleRio.Application.Positions.Contracts;

public class PositionBasicDetailsDTO
{
    public int PositionId { get; set; }
    public string PositionName { get; set; } = null!;
}
