using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Competencies.Specifications;

/// <summary>
/// The competency with the given id, without its levels.
/// </summary>
public class CompetencyPKSpecification : Specification<Competency>
{
    public CompetencyPKSpecification(Id propertyId, Id competencyId) : base(x => x.PropertyId == propertyId && x.CompetencyId == competencyId)
    {
    }
}
