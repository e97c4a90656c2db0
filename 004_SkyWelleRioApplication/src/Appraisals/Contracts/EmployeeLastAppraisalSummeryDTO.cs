/*
 * Summarizes an employee's appraisal standing: name, photo, admin unit and position, request,
 * submission and review counts, and decimal average score, improvement over the last appraisal and
 * percentile position.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class EmployeeLastAppraisalSummeryDTO
{
    public string EmployeeImg { get; set; } = null;
    public string EmployeeName { get; set; } = null;
    public string AdminUnitName { get; set; } = null;
    public string PositionName { get; set; } = null;
    public int MyRequestsCount { get; set; }
    public int AppraisalsSubmittedCount { get; set; }
    public int AppraisalsReviewsCount { get; set; }
    public decimal AverageScore { get; set; }
    public decimal ImprovementOverLastAppraisal { get; set; }
    public decimal PercentilePosition { get; set; }
}
