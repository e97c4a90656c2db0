using System.Linq.Expressions;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.ProficiencyLevels.Specifications;

/// <summary>
/// Specification with no members of its own; any filtering comes from the base class.
/// </summary>
public class ProficiencyLevelPKSpecification : Specification<ProficiencyLevel>
{
}
