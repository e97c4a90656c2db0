using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Appraisals.Specifications;

/// <summary>
/// Every appraisal of the property, without sections.
/// </summary>
public class AppraisalByPropertySpecification : Specification<Appraisal>
{
    public AppraisalByPropertySpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
