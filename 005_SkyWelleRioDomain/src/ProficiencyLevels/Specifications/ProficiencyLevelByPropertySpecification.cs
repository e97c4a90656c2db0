using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.ProficiencyLevels.Specifications;

/// <summary>
/// Every proficiency level of the property.
/// </summary>
public class ProficiencyLevelByPropertySpecification : Specification<ProficiencyLevel>
{
    public ProficiencyLevelByPropertySpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
