using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Grades.Specifications;

/// <summary>
/// Every grade collection of the property, without its items; callers pick the collection.
/// </summary>
public class GradeCollectionPKSpecification : Specification<GradeCollection>
{
    public GradeCollectionPKSpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
