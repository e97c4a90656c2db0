/*
 * Models the answer to one competency indicator inside an appraisal section. Factory.Create copies
 * the ids, numbers and weight from an AppraisalIndicatorAnswerInfo, and after that only the N/A
 * flag, Score, ScoreScaleId and Notes change. Marking the indicator N/A clears any score, and
 * while the flag is set Answer stores nothing and returns an error. ResetAnswer depends on that
 * order and clears the flag before its own Answer call.
 */
using CSharpFunctionalExtensions;
using Entity = Sky.NetCore.Model.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using Sky.WelleRio.Domain.RatingScales;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Appraisals;
public class AppraisalIndicatorAnswer : Entity
{
    public Sky.NetCore.Model.ValueObjects.Id CompetencyId { get; private set; } = default!;
    public Sky.NetCore.Model.ValueObjects.Id ProficiencyLevelId { get; private set; } = default!;
    public Sky.NetCore.Model.ValueObjects.Id IndicatorId { get; private set; } = default!;
    /// <summary>
    /// While true, Answer rejects every call, even one passing a null score, so the flag must be
    /// cleared before scoring again.
    /// </summary>
    public bool IsNA { get; private set; } = false;

    private AppraisalIndicatorAnswer() { }
    private AppraisalIndicatorAnswer(Sky.NetCore.Model.ValueObjects.Id propertyId, Sky.NetCore.Model.ValueObjects.Id appraisalId, int sectionNumber,
        Sky.NetCore.Model.ValueObjects.Id competencyId, Sky.NetCore.Model.ValueObjects.Id proficiencyLevelId, Sky.NetCore.Model.ValueObjects.Id indicatorId,
        int indicatorNumber, decimal weight)
    {
        PropertyId = propertyId;
        AppraisalId = appraisalId;
        SectionNumber = sectionNumber;
        CompetencyId = competencyId;
        ProficiencyLevelId = proficiencyLevelId;
        IndicatorId = indicatorId;
        IndicatorNumber = indicatorNumber;
        Weight = weight;
    }

    public Sky.NetCore.Model.ValueObjects.Id PropertyId { get; private set; } = default!;
    public Sky.NetCore.Model.ValueObjects.Id AppraisalId { get; private set; } = default!;
    public int SectionNumber { get; private set; } = default!;
    public virtual AppraisalSection AppraisalSection { get; private set; } = null!;
    public int IndicatorNumber { get; private set; } = default!;

    /// <summary>
    /// The column keeps four decimal places, so a weight needing more precision than that is not
    /// stored exactly as given.
    /// </summary>
    [Column(TypeName = "decimal(19,4)")]
    public decimal Weight { get; private set; } = default!;
    public Sky.NetCore.Model.ValueObjects.Id? ScoreScaleId { get; private set; }
    public Score? Score { get; private set; }
    public string? Notes { get; private set; }

    /// <summary>
    /// Passing false only lowers the flag; it neither restores a score cleared earlier nor touches
    /// a score already present.
    /// </summary>
    public void SetNotApplicable(bool isNA)
    {
        IsNA = isNA;
        if (isNA)
        {
            IsNA = true;
            Score = default;
            ScoreScaleId = default;
        }
    }

    public void SetNotes(string? notes)
    {
        Notes = notes;
    }

    public Result<bool, Error> Answer(Sky.NetCore.Model.ValueObjects.Id? scoreScaleId, Score? score)
    {
        if (IsNA)
        {
            return NotApplicableIndicator(IndicatorNumber);
        }

        // The scale id is stored only alongside a score: Answer(scaleA, null) leaves both Score
        // and ScoreScaleId null.
        Score = score != null ? score : null;
        ScoreScaleId = score != null ? scoreScaleId : null;
        return true;
    }

    public void ResetAnswer()
    {
        // Clearing the flag first lets the following Answer call succeed instead of returning the
        // not-applicable error, whose result is not checked here.
        SetNotApplicable(false);
        SetNotes(null);
        Answer(null!, null!);
    }

    public static Error NotApplicableIndicator(int indicatorNumber)
    {
        // The doubled braces in the interpolated string yield a literal {0}, which is filled from
        // the keyword list with the indicator number.
        return new Error("AppraisalQuestionAnswer", $"Score should be nullable since indicator number: {{0}} is not applicable indicator", new List<ExceptionKeyword>() { new ExceptionKeyword(indicatorNumber) });
    }

    public static Error CompetencyIndicatorDoesNotAcceptNotApplicableAnswer(int indicatorNumber)
    {
        return new Error("AppraisalQuestionAnswer", $"Competency indicator does not accept N/A answer in indicator number: {{0}}", new List<ExceptionKeyword>() { new ExceptionKeyword(indicatorNumber) });
    }

    public static class Factory
    {
        public static AppraisalIndicatorAnswer Create(Sky.NetCore.Model.ValueObjects.Id propertyId, Sky.NetCore.Model.ValueObjects.Id appraisalId, AppraisalIndicatorAnswerInfo indicatorAnswerInfo)
        {
            AppraisalIndicatorAnswer appraisalIndicatorAnswer = new AppraisalIndicatorAnswer(propertyId, appraisalId, indicatorAnswerInfo.SectionNumber, indicatorAnswerInfo.CompetencyId,
                indicatorAnswerInfo.ProficiencyLevelId, indicatorAnswerInfo.IndicatorId, indicatorAnswerInfo.IndicatorNumber, indicatorAnswerInfo.Weight);
            return appraisalIndicatorAnswer;
        }
    }
}
