/*
 * A question list row; FormsCount is zero unless something sets it.
 */
namespace Sky.WelleRio.Application.Questions.Contracts;

public class QuestionListDTO
{
    public int PropertyId { get; set; }
    public int QuestionId { get; set; }
    public string? QuestionText { get; set; }
    public string? AppraisalMethodName { get; set; }
    public int FormsCount { get; set; } = 0;
}
