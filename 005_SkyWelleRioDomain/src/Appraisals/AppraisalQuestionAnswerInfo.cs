/*
 * Holds the fixed data of one essay question answer (section number, question id and question
 * number), which AppraisalQuestionAnswer.Factory.Create copies into a new answer entity. Equality
 * covers all three values, and Create accepts them without checks.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Appraisals;

public class AppraisalQuestionAnswerInfo : ValueObject
{
    private AppraisalQuestionAnswerInfo(int sectionNumber, Sky.NetCore.Model.ValueObjects.Id questionId, int questionNumber)
    {
        SectionNumber = sectionNumber;
        QuestionId = questionId;
        QuestionNumber = questionNumber;
    }

    public int SectionNumber { get; private set; } = default!;
    public Sky.NetCore.Model.ValueObjects.Id QuestionId { get; private set; } = default!;

    public int QuestionNumber { get; private set; } = default!;

    protected override IEnumerable<IComparable> GetEqualityComponents()
    {
        yield return SectionNumber;
        yield return QuestionId;
        yield return QuestionNumber;
    }

    public static AppraisalQuestionAnswerInfo Create(int sectionNumber, Sky.NetCore.Model.ValueObjects.Id questionId, int questionNumber)
    {
        return new AppraisalQuestionAnswerInfo(sectionNumber, questionId, questionNumber);
    }
}
