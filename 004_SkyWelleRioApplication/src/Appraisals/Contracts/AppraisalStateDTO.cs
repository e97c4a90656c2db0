/*
 * Pairs an appraisal state's id with its display name.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class AppraisalStateDTO
{
    public int AppraisalStateId { get; set; }
    public string AppraisalStateName { get; set; } = null;
}
