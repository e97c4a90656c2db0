/*
 * Holds the fixed data of one indicator answer (section number, competency, proficiency level and
 * indicator ids, indicator number and weight), which AppraisalIndicatorAnswer.Factory.Create
 * copies into a new answer entity. As a value object, two instances with the same components
 * compare equal. Create is the only way to build one.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Appraisals;

public class AppraisalIndicatorAnswerInfo : ValueObject
{
    public Sky.NetCore.Model.ValueObjects.Id CompetencyId { get; private set; } = default!;
    public Sky.NetCore.Model.ValueObjects.Id ProficiencyLevelId { get; private set; } = default!;
    public Sky.NetCore.Model.ValueObjects.Id IndicatorId { get; private set; } = default!;
    private AppraisalIndicatorAnswerInfo(int sectionNumber, Sky.NetCore.Model.ValueObjects.Id competencyId, Sky.NetCore.Model.ValueObjects.Id proficiencyLevelId,
        Sky.NetCore.Model.ValueObjects.Id indicatorId, int indicatorNumber, decimal weight)
    {
        SectionNumber = sectionNumber;
        CompetencyId = competencyId;
        ProficiencyLevelId = proficiencyLevelId;
        IndicatorId = indicatorId;
        IndicatorNumber = indicatorNumber;
        Weight = weight;
    }

    public int SectionNumber { get; private set; } = default!;
    public int IndicatorNumber { get; private set; } = default!;
    public decimal Weight { get; private set; } = default!;

    /// <summary>
    /// Weight takes part in equality, so two infos that differ only in weight, say 1.5 and 2, are
    /// distinct values.
    /// </summary>
    protected override IEnumerable<IComparable> GetEqualityComponents()
    {
        yield return SectionNumber;
        yield return CompetencyId;
        yield return ProficiencyLevelId;
        yield return IndicatorId;
        yield return IndicatorNumber;
        yield return SectionNumber;
        yield return Weight;
    }

    public static AppraisalIndicatorAnswerInfo Create(int sectionNumber, Sky.NetCore.Model.ValueObjects.Id competencyId, Sky.NetCore.Model.ValueObjects.Id proficiencyLevelId,
        Sky.NetCore.Model.ValueObjects.Id indicatorId, int indicatorNumber, decimal weight)
    {
        // Values pass through without checks; a zero weight or a negative indicator number is
        // accepted as given.
        return new AppraisalIndicatorAnswerInfo(sectionNumber, competencyId, proficiencyLevelId, indicatorId, indicatorNumber, weight);
    }
}
