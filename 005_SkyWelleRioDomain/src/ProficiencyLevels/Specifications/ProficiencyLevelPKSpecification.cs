using System.Linq.Expressions;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.ProficiencyLevels.Specifications;

/// <summary>
/// The proficiency level with the given id in the property.
/// </summary>
public class ProficiencyLevelPKSpecification : Specification<ProficiencyLevel>
{
    public ProficiencyLevelPKSpecification(Id propertyId, Id levelId) : base(x => x.PropertyId == propertyId && x.LevelId == levelId)
    {
    }
}
