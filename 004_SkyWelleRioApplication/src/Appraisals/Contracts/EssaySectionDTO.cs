/*
 * Shapes an essay section: a title and its questions, each with text, the answer or an N/A flag,
 * and an optional answer length limit.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class EssaySectionDTO
{
    public string? SectionTitle { get; set; }
    public List<Question> Questions { get; set; }
}

public class Question
{
    public int QuestionId { get; set; }
    public int QuestionNumber { get; set; }
    public string? QuestionText { get; set; }
    public string? EssayAnswer { get; set; }
    public bool IsNAAnswer { get; set; }
    public int? AnswerMaximumCharactersCount { get; set; }
}
