/*
 * Models the answer to one essay question in an appraisal section. Factory.Create copies the
 * section, question id and number from an AppraisalQuestionAnswerInfo; after that only the N/A
 * flag and the answer text change. Marking the question N/A clears the text, and while the flag is
 * set only blank answers are accepted.
 */
using CSharpFunctionalExtensions;
using Entity = Sky.NetCore.Model.Entity;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Appraisals;

public class AppraisalQuestionAnswer : Entity
{
    public bool IsNA { get; private set; } = false;

    private AppraisalQuestionAnswer() { }

    private AppraisalQuestionAnswer(Sky.NetCore.Model.ValueObjects.Id propertyId, Sky.NetCore.Model.ValueObjects.Id appraisalId, int sectionNumber, Sky.NetCore.Model.ValueObjects.Id questionId,
        int questionNumber)
    {
        PropertyId = propertyId;
        AppraisalId = appraisalId;
        SectionNumber = sectionNumber;
        QuestionId = questionId;
        QuestionNumber = questionNumber;
    }

    public Sky.NetCore.Model.ValueObjects.Id PropertyId { get; private set; } = default!;
    public Sky.NetCore.Model.ValueObjects.Id AppraisalId { get; private set; } = default!;
    public int SectionNumber { get; private set; } = default!;
    public Sky.NetCore.Model.ValueObjects.Id QuestionId { get; private set; } = default!;
    public int QuestionNumber { get; private set; } = default!;
    public string? EssayAnswer { get; private set; } = default!;

    public void SetNotApplicable(bool isNA)
    {
        // Clearing the flag leaves EssayAnswer as it was; only setting it wipes the text.
        IsNA = isNA;
        if (isNA)
            EssayAnswer = null;
    }

    public Result<bool, Error> AnswerEssayQuestion(string essayAnswer)
    {
        // A blank answer still succeeds while N/A, since storing it only writes null, which is
        // already the state after SetNotApplicable(true).
        if (IsNA && !string.IsNullOrWhiteSpace(essayAnswer))
        {
            // The question id is cast to int and wrapped again with Id.Of before it is passed to
            // the error.
            return NotApplicableQuestion(Sky.NetCore.Model.ValueObjects.Id.Of((int)QuestionId));
        }

        // Empty or whitespace-only text is normalized to null, so "  " and null both leave no
        // answer stored.
        EssayAnswer = !string.IsNullOrWhiteSpace(essayAnswer) ? essayAnswer : null;
        return true;
    }

    public void ResetEssayQuestion()
    {
        // Clears both fields directly rather than through SetNotApplicable and
        // AnswerEssayQuestion, so no N/A check can block the reset.
        IsNA = false;
        EssayAnswer = null!;
    }

    public static Error InvalidQuestionAnswerMaximumCharactersCount(Sky.NetCore.Model.ValueObjects.Id questionId, int maximumCharactersCount)
    {
        // Keyword order matters: the maximum count fills {0} and the question id fills {1}.
        return new Error("AppraisalQuestionAnswer", $"Question answer maximum characters count should be {{0}} in question: {{1}}", new List<ExceptionKeyword>()
        {
            new ExceptionKeyword(maximumCharactersCount),
            new ExceptionKeyword((int)questionId)
        });
    }

    public static Error NotApplicableQuestion(Sky.NetCore.Model.ValueObjects.Id questionId)
    {
        return new Error("AppraisalQuestionAnswer", $"Essay answer should be nullable since question: {{0}} is not applicable question", new List<ExceptionKeyword>() { new ExceptionKeyword((int)questionId) });
    }

    public static class Factory
    {
        public static AppraisalQuestionAnswer Create(Sky.NetCore.Model.ValueObjects.Id propertyId, Sky.NetCore.Model.ValueObjects.Id appraisalId, AppraisalQuestionAnswerInfo appraisalQuestionAnswerInfo)
        {
            AppraisalQuestionAnswer appraisalQuestionAnswer = new AppraisalQuestionAnswer(propertyId, appraisalId, appraisalQuestionAnswerInfo.SectionNumber,
                appraisalQuestionAnswerInfo.QuestionId, appraisalQuestionAnswerInfo.QuestionNumber);
            return appraisalQuestionAnswer;
        }
    }
}
