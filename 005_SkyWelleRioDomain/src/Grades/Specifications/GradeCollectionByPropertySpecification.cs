using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Grades.Specifications;

/// <summary>
/// Every grade collection of the property, without its items.
/// </summary>
public class GradeCollectionByPropertySpecification : Specification<GradeCollection>
{
    public GradeCollectionByPropertySpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
