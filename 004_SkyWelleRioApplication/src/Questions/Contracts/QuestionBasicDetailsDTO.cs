/*
 * A short question row: id, text, and whether the question is used.
 */
namespace Sky.WelleRio.Application.Questions.Contracts;

public class QuestionBasicDetailsDTO
{
    public int QuestionId { get; set; }
    public string QuestionText { get; set; } = null!;
    public bool IsUsed { get; set; }
}
