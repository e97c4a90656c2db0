/*
 * Carries an admin unit's id and name, plus the id of its parent unit.
 */
namespace Sky.WelleRio.Application.Positions.Contracts;

public class AdminUnitBasicViewDTO
{
    public int AdminUnitId { get; set; }
    public string AdminUnitName { get; set; } = null!;
    public int ParentAdminUnitId { get; set; }
}
