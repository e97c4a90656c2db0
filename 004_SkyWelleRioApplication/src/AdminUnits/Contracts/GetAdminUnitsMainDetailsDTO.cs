/*
 * Carries an admin unit's id, name, parent id and employee count, with the ids held as strings.
 */
namespace Sky.WelleRio.Application.AdminUnits.Contracts
{
  public class GetAdminUnitsMainDetailsDTO
  {
    public string AdminUnitId { get; set; } = null!;

    public string AdminUnitName { get; set; } = null!;

    public string ParentAdminUnitId { get; set; }

    public int EmployeesCount { get; set; }

  }
}
