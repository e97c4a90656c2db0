/*
 * Carries one appraisal request's history row: request date, reason, type and state, the appraised
 * employee's number, name, photo key, position and admin unit, and the formatted overall score.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class AppraisalHistoryDTO
{
    public int RequestId { get; set; }
    public DateOnly RequestedOn { get; set; }
    public string? RequestReason { get; set; } = null;
    public string? AppraisalTypeName { get; set; } = null;
    public string? AppraisalStateName { get; set; } = null;
    public int AppraisalStateId { get; set; }
    public string? EmployeeNumber { get; set; } = null;
    public string? EmployeeName { get; set; } = null;
    public string? EmployeePhotoKey { get; set; }
    public string? EmployeePositionName { get; set; } = null;
    public string? EmployeeAdminUnitName { get; set; } = null;

    /// <summary>
    /// Same OverallScore shape that GetOverallScore.GetData returns.
    /// </summary>
    public OverallScore OverallScore { get; set; }
}
