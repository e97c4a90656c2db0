/*
 * Shapes an employee's appraisal list for display: one employee header with its own visible
 * request actions, and nested entries that each describe an appraisal's appraiser, property, type,
 * state and the appraisal actions to show.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts.Request;

public class EmployeeAppraisalsDTO
{
    public string EmployeeNumber { get; set; } = null;
    public string EmployeeName { get; set; } = null;
    public string PositionName { get; set; } = null;
    public string EmployeePhotoKey { get; set; } = null;
    public List<RequestAction> VisibleActions { get; set; } = [];
    /// <summary>
    /// Unlike VisibleActions, which starts as an empty list, Appraisals defaults to null, so
    /// readers must handle a missing list.
    /// </summary>
    public List<AppraisalDTO> Appraisals { get; set; } = null;
}

public class AppraisalDTO
{
    public int PropertyId { get; set; }
    public string AppraiserPropertyName { get; set; } = null;
    public string AppraiserPropertySymbol { get; set; } = null;
    public string AppraiserName { get; set; } = null;
    public string AppraiserEmployeeNumber { get; set; } = null;
    public string AppraiserPositionName { get; set; } = null;
    public string AppraiserPhotoKey { get; set; } = null;
    public int AppraisalId { get; set; }
    public string AppraisalTypeName { get; set; } = null;
    public AppraisalState AppraisalState { get; set; }
    public string AppraisalStateName { get; set; } = null;
    public List<AppraisalAction> VisibleActions { get; set; } = [];
}
