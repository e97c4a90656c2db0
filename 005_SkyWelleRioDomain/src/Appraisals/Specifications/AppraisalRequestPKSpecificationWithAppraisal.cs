using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Appraisals.Specifications;

/// <summary>
/// The request with its appraisals, without their sections.
/// </summary>
public class AppraisalRequestPKSpecificationWithAppraisal : Specification<AppraisalRequest>
{
    public AppraisalRequestPKSpecificationWithAppraisal(Id propertyId, Id requestId) : base(x => x.PropertyId == propertyId && x.RequestId == requestId)
    {
        AddInclude(x => x.Appraisals);
    }
}
