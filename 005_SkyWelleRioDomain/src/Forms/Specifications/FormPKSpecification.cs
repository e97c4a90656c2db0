using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Forms.Specifications;

/// <summary>
/// The form with the given id, without its sections.
/// </summary>
public class FormPKSpecification : Specification<Form>
{
    public FormPKSpecification(Id propertyId, Id formId) : base(x => x.PropertyId == propertyId && x.FormId == formId)
    {
    }
}
