/*
 * Request carrying one grade id to add to a collection. The validator rejects zero first, then
 * passes the id to Id.Create under the name GradeId, stopping at the first failure.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class AddGradeToCollectionRequest
    {
        public int GradeId { get; set; }
    }

    public class AddGradeToCollectionRequestValidator : AbstractValidator<AddGradeToCollectionRequest>
    {
        public AddGradeToCollectionRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.GradeId).NotEmpty().MustBeValueObject(x => Sky.NetCore.Model.ValueObjects.Id.Create(x, "GradeId"));
        }
    }
}
