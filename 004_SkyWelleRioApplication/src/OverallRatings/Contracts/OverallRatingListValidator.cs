/*
 * Validates OverallRatingRequest: the request must be present, PropertyId must pass Id.Create
 * through MustBeValueObject, and OverallRatingMode must be a defined enum value. Each rule stops
 * at its first failure.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.OverallRatings.Contracts
{
    public class OverallRatingListValidator : AbstractValidator<OverallRatingRequest>
    {
        public OverallRatingListValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();
            RuleFor(x => x.PropertyId).NotNull()
                .MustBeValueObject(id => Sky.NetCore.Model.ValueObjects.Id.Create(id, nameof(OverallRatingRequest.PropertyId)));

            RuleFor(x => x.OverallRatingMode).NotNull().IsInEnum();
        }
    }
}
