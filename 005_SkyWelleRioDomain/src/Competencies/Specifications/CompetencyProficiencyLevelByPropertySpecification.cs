using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Competencies.Specifications;

/// <summary>
/// Every competency proficiency level of the property.
/// </summary>
public class CompetencyProficiencyLevelByPropertySpecification : Specification<CompetencyProficiencyLevel>
{
    public CompetencyProficiencyLevelByPropertySpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
