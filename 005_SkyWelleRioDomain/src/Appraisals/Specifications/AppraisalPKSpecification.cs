using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Appraisals.Specifications;

/// <summary>
/// The appraisal with its sections and their indicator answers.
/// </summary>
public class AppraisalPKSpecification : Specification<Appraisal>
{
    public AppraisalPKSpecification(Id propertyId, Id appraisalId) : base(x => x.PropertyId == propertyId && x.AppraisalId == appraisalId)
    {
        AddInclude(x => x.AppraisalSections);
        AddInclude("AppraisalSections.AppraisalIndicatorAnswers");
    }
}
