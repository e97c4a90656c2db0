using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Appraisals.Specifications;

/// <summary>
/// The appraisal with its sections and their indicator answers; the essay answers come too, as
/// reassigning resets both.
/// </summary>
public class AppraisalPKSpecificationWithIndicatorAnswers : Specification<Appraisal>
{
    public AppraisalPKSpecificationWithIndicatorAnswers(Id propertyId, Id appraisalId) : base(x => x.PropertyId == propertyId && x.AppraisalId == appraisalId)
    {
        AddInclude(x => x.AppraisalSections);
        AddInclude("AppraisalSections.AppraisalIndicatorAnswers");
        AddInclude("AppraisalSections.AppraisalQuestionAnswers");
    }
}
