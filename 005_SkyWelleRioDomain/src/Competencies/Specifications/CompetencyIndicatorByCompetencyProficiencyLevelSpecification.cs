using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Competencies.Specifications;

/// <summary>
/// The indicators of one proficiency level of one competency.
/// </summary>
public class CompetencyIndicatorByCompetencyProficiencyLevelSpecification : Specification<CompetencyIndicator>
{
    public CompetencyIndicatorByCompetencyProficiencyLevelSpecification(Id competencyId, Id proficiencyLevelId) : base(x => x.CompetencyId == competencyId && x.ProficiencyLevelId == proficiencyLevelId)
    {
    }
}
