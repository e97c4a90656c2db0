using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Appraisals.Specifications;

/// <summary>
/// The appraisal with its sections and both kinds of answers, which assessing checks.
/// </summary>
public class AppraisalPKSpecificationWithAnswers : Specification<Appraisal>
{
    public AppraisalPKSpecificationWithAnswers(Id propertyId, Id appraisalId) : base(x => x.PropertyId == propertyId && x.AppraisalId == appraisalId)
    {
        AddInclude(x => x.AppraisalSections);
        AddInclude("AppraisalSections.AppraisalIndicatorAnswers");
        AddInclude("AppraisalSections.AppraisalQuestionAnswers");
    }
}
