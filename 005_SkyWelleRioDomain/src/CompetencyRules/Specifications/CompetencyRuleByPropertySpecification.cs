using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.CompetencyRules.Specifications;

/// <summary>
/// Every competency rule of the property, without outcomes.
/// </summary>
public class CompetencyRuleByPropertySpecification : Specification<CompetencyRule>
{
    public CompetencyRuleByPropertySpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
