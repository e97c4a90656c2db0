/*
 * Pairs an appraisal method's id with its display name.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class AppraisalMethodDTO
{
    public int AppraisalMethodId { get; set; }
    public string AppraisalMethodName { get; set; } = null;
}
