using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Appraisals.Specifications;

/// <summary>
/// Appraisals of one employee in the property, with sections and both kinds of answers, which
/// cancelling resets.
/// </summary>
public class AppraisalByEmployeeSpecification : Specification<Appraisal>
{
    public AppraisalByEmployeeSpecification(Id propertyId, string employeeNumber) : base(x => x.PropertyId == propertyId && x.EmployeeNumber == employeeNumber)
    {
        AddInclude(x => x.AppraisalSections);
        AddInclude("AppraisalSections.AppraisalIndicatorAnswers");
        AddInclude("AppraisalSections.AppraisalQuestionAnswers");
    }
}
