using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Forms.Specifications;

/// <summary>
/// Every form of the property with its sections and their questions.
/// </summary>
public class FormByPropertySpecificationWithSections : Specification<Form>
{
    public FormByPropertySpecificationWithSections(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
        AddInclude(x => x.FormSections);
        AddInclude("FormSections.FormSectionQuestions");
    }
}
