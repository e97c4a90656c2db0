using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Competencies.Specifications;

/// <summary>
/// Competencies of the property (or the one competency) with their proficiency levels and the
/// levels' indicators.
/// </summary>
public class CompetencyPKSpecificationWithProficiencyLevels : Specification<Competency>
{
    public CompetencyPKSpecificationWithProficiencyLevels(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
        AddInclude(x => x.CompetencyProficiencyLevels);
        AddInclude("CompetencyProficiencyLevels.Indicators");
    }

    public CompetencyPKSpecificationWithProficiencyLevels(Id propertyId, Id competencyId) : base(x => x.PropertyId == propertyId && x.CompetencyId == competencyId)
    {
        AddInclude(x => x.CompetencyProficiencyLevels);
        AddInclude("CompetencyProficiencyLevels.Indicators");
    }
}
