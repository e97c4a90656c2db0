using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Grades.Specifications;

/// <summary>
/// With the property id only, every grade of the property; with the grade id too, that grade.
/// </summary>
public class GradePKSpecification : Specification<Grade>
{
    public GradePKSpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }

    public GradePKSpecification(Id propertyId, Id gradeId) : base(x => x.PropertyId == propertyId && x.GradeId == gradeId)
    {
    }
}
