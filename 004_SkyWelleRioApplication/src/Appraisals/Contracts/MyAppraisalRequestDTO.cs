/*
 * Shapes a request as it appears in a user's appraisal list: property, request id, due date and
 * reason, appraisal types as text, two employee counts and the related employee's details.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class MyAppraisalRequestDTO
{
    public int PropertyId { get; set; }
    public string PropertyName { get; set; }
    public string PropertySymbol { get; set; }

    public int RequestId { get; set; }
    public DateOnly DueDate { get; set; }
    public string RequestReason { get; set; }
    public List<string> AppraisalTypes { get; set; }

    public int AcceptedEmployeesCount { get; set; }
    public int EmployeesCount { get; set; }
    public EmployeeDTO Employee { get; set; }
}

public class EmployeeDTO
{
    public string EmployeeNumber { get; set; }
    public string EmployeePhotoKey { get; set; }
    public string EmployeeName { get; set; }
    public string EmployeePositionName { get; set; }
}
