/*
 * Carries the headline details of one appraisal: property name and symbol, who requested it and
 * when, the reason, the appraised employee and the overall score. Also defines OverallScore, the
 * result type of GetOverallScore.GetData.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class AppraisalMainDetailsDTO
{
    public string PropertyName { get; set; }
    public string PropertySymbol { get; set; }
    public string RequestedByUserName { get; set; }
    public DateOnly RequestedOn { get; set; }
    public string? RequestReason { get; set; }
    public string? EmployeeNumber { get; set; }
    public string? EmployeeName { get; set; }
    public string? EmployeePhotoKey { get; set; }
    public string? EmployeePositionName { get; set; }
    public OverallScore OverallScore { get; set; }
}

/// <summary>
/// Every member is nullable, and GetOverallScore.GetData leaves the band fields null when no band
/// applies.
/// </summary>
public class OverallScore
{
    public string? OverallScoreValue { get; set; }
    /// <summary>
    /// A fraction rather than a percent, for example 0.7 for 3.5 out of 5.
    /// </summary>
    public decimal? OverallRatingPercentage { get; set; }
    public string? OverallRatingName { get; set; }
    public string? OverallRatingColor { get; set; }
}
