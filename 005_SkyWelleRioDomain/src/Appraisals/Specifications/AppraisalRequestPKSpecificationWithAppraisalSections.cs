using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Appraisals.Specifications;

/// <summary>
/// The request with its appraisals, their sections and both kinds of answers, which cancelling
/// resets.
/// </summary>
public class AppraisalRequestPKSpecificationWithAppraisalSections : Specification<AppraisalRequest>
{
    public AppraisalRequestPKSpecificationWithAppraisalSections(Id propertyId, Id requestId) : base(x => x.PropertyId == propertyId && x.RequestId == requestId)
    {
        AddInclude(x => x.Appraisals);
        AddInclude("Appraisals.AppraisalSections");
        AddInclude("Appraisals.AppraisalSections.AppraisalIndicatorAnswers");
        AddInclude("Appraisals.AppraisalSections.AppraisalQuestionAnswers");
    }
}
