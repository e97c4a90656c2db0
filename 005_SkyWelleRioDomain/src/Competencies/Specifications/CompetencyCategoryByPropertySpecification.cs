using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Competencies.Specifications;

/// <summary>
/// Every competency category of the property.
/// </summary>
public class CompetencyCategoryByPropertySpecification : Specification<CompetencyCategory>
{
    public CompetencyCategoryByPropertySpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
