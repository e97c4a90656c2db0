/*
 * Holds one row of admin unit list data: the unit and its parent, the head property and head
 * employee fields, an active flag, and counts of child units and employees.
 */
namespace Sky.WelleRio.Application.AdminUnits.Contracts
{
  public class AdminUnitListDTO
  {
    public int AdminUnitId { get; set; }

    public int? ParentAdminUnitId { get; set; }

    public string AdminUnitName { get; set; }= null!;

    public string AdminUnitHeadPropertyName { get; set; }

    public string AdminUnitHeadPropertySymbol { get; set; }

    public string AdminUnitHeadEmployeeNumber { get; set; }

    public string AdminUnitHeadEmployeeName { get; set; }

    public bool IsActive { get; set; }

    public int AdminUnitsCount { get; set; }

    public int EmployeesCount { get; set; }

  }
}
