/*
 * Input to submit an appraisal request: reason, due date, weighted forms and the employee numbers
 * to appraise.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class SubmitAppraisalRequestParams
{
    public string RequestReason { get; set; }
    public DateOnly DueDate { get; set; }

    public List<Form> Forms { get; set; }
    public List<string> EmployeeNumbers { get; set; }
}

public class Form
{
    public int FormId { get; set; }
    public int Weight { get; set; }
}
