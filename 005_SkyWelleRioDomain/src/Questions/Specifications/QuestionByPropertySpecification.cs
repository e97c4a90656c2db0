using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Questions.Specifications;

/// <summary>
/// Every question of the property.
/// </summary>
public class QuestionByPropertySpecification : Specification<Question>
{
    public QuestionByPropertySpecification(Id propertyId) : base(x => x.PropertyId == propertyId)
    {
    }
}
