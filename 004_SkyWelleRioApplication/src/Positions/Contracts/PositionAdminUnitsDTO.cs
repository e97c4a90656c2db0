/*
 * Describes an admin unit with its nullable parent id, a Linked flag and a nullable active state.
 */
namespace Sky.WelleRio.Application.Positions.Contracts;

public class PositionAdminUnitsDTO
{
    public int AdminUnitId { get; set; }

    public string AdminUnitName { get; set; } = null!;

    public int? ParentAdminUnitId { get; set; }

    public bool Linked { get; set; }
    
    public bool? IsActive { get; set; }
}
