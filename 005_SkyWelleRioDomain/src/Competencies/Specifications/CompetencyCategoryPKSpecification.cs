using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Competencies.Specifications;

/// <summary>
/// The competency category with the given id.
/// </summary>
public class CompetencyCategoryPKSpecification : Specification<CompetencyCategory>
{
    public CompetencyCategoryPKSpecification(Id propertyId, Id categoryId) : base(x => x.PropertyId == propertyId && x.CategoryId == categoryId)
    {
    }
}
