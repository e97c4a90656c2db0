/*
 * Request shape for fetching basic category details of a property, with a validator that accepts
 * the property id only if it forms a valid Id value object.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.CompetencyCategories.Contracts
{
    public class GetCompetencyCategoryBasicDetailsRequest
    {
        public int PropertyId { get; set; }
    }

    public class GetCompetencyCategoryBasicDetailsRequestValidator : AbstractValidator<GetCompetencyCategoryBasicDetailsRequest>
    {
        public GetCompetencyCategoryBasicDetailsRequestValidator()
        {
           // Each rule stops at its first failing check, so later checks in the same chain do not
           // add more errors.
           RuleLevelCascadeMode = CascadeMode.Stop;

           RuleFor(x => x).NotEmpty();

           // Validity is whatever Id.Create accepts. Failures are reported under the name
           // PropertyId.
           RuleFor(x => x.PropertyId).NotNull()
                                      .MustBeValueObject(id => Sky.NetCore.Model.ValueObjects.Id.Create(id, nameof(GetCompetencyCategoryBasicDetailsRequest.PropertyId)));

        }
    }
}
