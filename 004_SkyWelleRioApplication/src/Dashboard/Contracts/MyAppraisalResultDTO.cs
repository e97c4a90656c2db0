/*
 * Dashboard result shapes for one appraisal request of an employee at a property, with its due
 * date, whether it can be accepted, its overall score and a completion flag per appraisal type.
 */
using Sky.WelleRio.Application.Appraisals.Contracts;


namespace Sky.WelleRio.Application.Dashboard.Contracts;

public class MyAppraisalResultsDTO
{
    public int PropertyId { get; set; }
    public string EmployeeNumber { get; set; }
    public int RequestId { get; set; }
    public string RequestReason { get; set; } = null;
    public DateOnly DueDate { get; set; }
    public bool CanAccept { get; set; }
    public List<AppraisalInfo> Appraisals { get; set; } = null;
    public OverallScore OverallScore { get; set; }
}

public class AppraisalInfo
{
    public AppraisalTypes AppraisalType { get; set; }
    public bool IsCompleted { get; set; }
}
