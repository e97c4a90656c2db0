/*
 * Carries an employee's number, display name, admin unit, position and photo key.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class EmployeeMainDetailsDTO
{
    public string EmployeeNumber { get; set; } = null;
    public string EmployeeName { get; set; } = null;
    public string AdminUnitName { get; set; } = null;
    public string PositionName { get; set; } = null;
    public string EmployeePhotoKey { get; set; } = null;
}
