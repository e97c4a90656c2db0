/*
 * Holds one row of a position list: the property, the position id and name, and an admin unit
 * count.
 */
namespace Sky.WelleRio.Application.Positions.Contracts;

public class PositionsListDTO
{
    public int PropertyId { get; set; }
    public int PositionId { get; set; }
    public string PositionName { get; set; } = null!;
    public int AdminUnitsCount { get; set; }
}
