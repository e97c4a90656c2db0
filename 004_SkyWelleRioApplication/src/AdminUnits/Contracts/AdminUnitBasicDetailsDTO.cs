/*
 * Carries an admin unit's id and name plus a nullable parent unit id.
 */
namespace Sky.WelleRio.Application.AdminUnits.Contracts
{
  public class AdminUnitBasicDetailsDTO
  {
    public int? ParentAdminUnitId { get; set; }

    public int AdminUnitId { get; set; }

    public string AdminUnitName { get; set; } = null!;
  }
}
