using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Appraisals.Specifications;

/// <summary>
/// The appraisal with its sections and their essay question answers.
/// </summary>
public class AppraisalPKSpecificationWithQuestionAnswers : Specification<Appraisal>
{
    public AppraisalPKSpecificationWithQuestionAnswers(Id propertyId, Id appraisalId) : base(x => x.PropertyId == propertyId && x.AppraisalId == appraisalId)
    {
        AddInclude(x => x.AppraisalSections);
        AddInclude("AppraisalSections.AppraisalQuestionAnswers");
    }
}
