/*
 * Describes one appraisal section: number, title, its method, last change time and an optional
 * answered-questions percentage.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class AppraisalSectionDTO
{
    public int SectionNumber { get; set; }
    public string? SectionTitle { get; set; }
    public int AppraisalMethodId { get; set; }
    public string? AppraisalMethodName { get; set; }
    public DateTime? LastModifiedOn { get; set; }
    public int? AnsweredQuestionsPercentage { get; set; }
}
