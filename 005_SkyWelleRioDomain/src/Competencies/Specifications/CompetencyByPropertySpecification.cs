using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Competencies.Specifications;

/// <summary>
/// Every competency of the property, without its levels.
/// </summary>
public class CompetencyByPropertySpecification : Specification<Competency>
{
    public CompetencyByPropertySpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
