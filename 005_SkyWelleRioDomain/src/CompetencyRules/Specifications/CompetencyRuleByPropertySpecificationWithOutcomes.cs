using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.CompetencyRules.Specifications;

/// <summary>
/// Every competency rule of the property with its outcomes.
/// </summary>
public class CompetencyRuleByPropertySpecificationWithOutcomes : Specification<CompetencyRule>
{
    public CompetencyRuleByPropertySpecificationWithOutcomes(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
        AddInclude(x => x.CompetencyRuleOutcomes);
    }
}
