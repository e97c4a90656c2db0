using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.AppraisalRules.Specifications;

/// <summary>
/// With the property id only, every appraisal rule of the property; with the rule id too, that
/// rule.
/// </summary>
public class AppraisalRulePKSpecification : Specification<AppraisalRule>
{
    public AppraisalRulePKSpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }

    public AppraisalRulePKSpecification(Id propertyId, Id ruleId) : base(x => x.PropertyId == propertyId && x.RuleId == ruleId)
    {
    }
}
