/*
 * Selects one competency rule, matched on both property and rule id, together with its outcomes.
 */
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.CompetencyRules.Specifications;

/// <summary>
/// The competency rule with its outcomes.
/// </summary>
public class CompetencyRulePKSpecificationWithOutcomes : Specification<CompetencyRule>
{
    /// <summary>
    /// A rule id paired with another property's id matches nothing.
    /// </summary>
    public CompetencyRulePKSpecificationWithOutcomes(Id propertyId, Id ruleId) : base(x => x.PropertyId == propertyId && x.RuleId == ruleId)
    {
        AddInclude(x => x.CompetencyRuleOutcomes);
    }
}
