/*
 * Pairs an appraisal type's id with its display name.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class AppraisalTypeDTO
{
    public int AppraisalTypeId { get; set; }
    public string AppraisalTypeName { get; set; } = null;
}
