using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Grades.Specifications;

/// <summary>
/// Every grade of the property.
/// </summary>
public class GradeByPropertySpecification : Specification<Grade>
{
    public GradeByPropertySpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
