using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Forms.Specifications;

/// <summary>
/// The form with its sections and their questions.
/// </summary>
public class FromPKSpecificationWithSections : Specification<Form>
{
    public FromPKSpecificationWithSections(Id propertyId, Id formId) : base(x => x.PropertyId == propertyId && x.FormId == formId)
    {
        AddInclude(x => x.FormSections);
        AddInclude("FormSections.FormSectionQuestions");
    }
}
