/*
 * Request body listing essay answers, each tied to a question id with text and an N/A flag.
 */
namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class UpdateEssaySectionRequest
{
    public List<EssayQuestionAnswer> EssayQuestionAnswers { get; set; }
}

public class EssayQuestionAnswer
{
    public int QuestionId { get; set; }
    public string EssayAnswer { get; set; }
    public bool IsNAAnswer { get; set; }
}
