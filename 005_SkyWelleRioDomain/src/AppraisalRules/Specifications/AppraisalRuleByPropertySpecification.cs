using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.AppraisalRules.Specifications;

/// <summary>
/// Every appraisal rule of the property.
/// </summary>
public class AppraisalRuleByPropertySpecification : Specification<AppraisalRule>
{
    public AppraisalRuleByPropertySpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
