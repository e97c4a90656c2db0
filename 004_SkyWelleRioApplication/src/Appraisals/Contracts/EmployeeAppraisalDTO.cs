/*
 * Carries one employee appraisal row: request id, date, type and reason, and the employee's
 * number, name, photo key, position and admin unit.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class EmployeeAppraisalDTO
{
    public int RequestId { get; set; }
    public DateOnly RequestedOn { get; set; }
    public string? AppraisalTypeName { get; set; }
    public string? RequestReason { get; set; }

    public string? EmployeeNumber { get; set; }
    public string? EmployeeName { get; set; }
    public string? EmployeePhotoKey { get; set; }
    public string? EmployeePositionName { get; set; }
    public string? EmployeeAdminUnitName { get; set; }

    /// <summary>
    /// Same OverallScore type that GetOverallScore.GetData fills.
    /// </summary>
    public OverallScore OverallScore { get; set; }
}
