using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.AdminUnits.Specifications;

/// <summary>
/// With the property id only, every admin unit level of the property; with the level number too,
/// that level.
/// </summary>
public class AdminUnitLevelPKSpecification : Specification<AdminUnitLevel>
{
    public AdminUnitLevelPKSpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }

    public AdminUnitLevelPKSpecification(Id propertyId, int levelNumber) : base(x => x.PropertyId == propertyId && x.LevelNumber == levelNumber)
    {
    }
}
