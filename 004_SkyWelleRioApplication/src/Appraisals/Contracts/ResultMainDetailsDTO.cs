/*
 * Main details of a result for the appraised employee: the request, the employee, whether it can
 * be accepted, which actions to show, the appraisers and whether overall results may be viewed.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class ResultMainDetailsDTO
{
    public string PropertyName { get; set; }
    public string PropertySymbol { get; set; }
    public string RequestReason { get; set; }
    public string RequestedByUserName { get; set; }
    public DateOnly RequestedOn { get; set; }

    public string EmployeeNumber { get; set; }
    public string EmployeeName { get; set; }
    public string EmployeePositionName { get; set; }
    public string EmployeePhotoKey { get; set; }


    public bool CanAccept { get; set; }
    public List<RequestAction>? VisibleActions { get; set; } = [];

    public List<AppraiserDTO> Appraisers { get; set; } = [];
    public bool CanViewOverallResults { get; set; }
}

public class AppraiserDTO
{
    public int AppraisalId { get; set; }
    /// <summary>
    /// Required, so each appraiser entry must be given an employee number when built.
    /// </summary>
    public required string EmployeeNumber { get; set; }
    public string EmployeeName { get; set; }
    public AppraisalTypes AppraisalType { get; set; }
}
