/*
 * Full view of one question: property, text and alternate text, appraisal method id and name, and
 * an optional maximum answer length.
 */
using Sky.WelleRio.Domain.Questions;

namespace Sky.WelleRio.Application.Questions.Contracts;

public class QuestionDTO
{
    public int PropertyId { get; set; }
    public string? QuestionText { get; set; }
    public string? QuestionTextAlternate { get; set; }
    public int AppraisalMethodId { get; set; }
    public string? AppraisalMethodName { get; set; }
    public int? AnswerMaximumCharactersCount { get; set; } = null!;
}
