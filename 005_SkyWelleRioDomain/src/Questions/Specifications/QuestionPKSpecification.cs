using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Questions.Specifications;

/// <summary>
/// The question with the given id.
/// </summary>
public class QuestionPKSpecification : Specification<Question>
{
    public QuestionPKSpecification(Id propertyId, Id questionId) : base(x => x.PropertyId == propertyId && x.QuestionId == questionId)
    {
    }
}
