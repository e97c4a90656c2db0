/*
 * Validates a rating-scale listing request. The request must be non-empty, PropertyId must pass
 * NotNull and convert through Id.Create, and LoadOptions must be present and pass
 * BasicLoadOptionsValidator.
 */
using FluentValidation;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Resources.Validations;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.RatingScales.Contracts
{
    public class GetRatingScalesRequestValidator : AbstractValidator<GetRatingScalesRequest>
    {
        public GetRatingScalesRequestValidator()
        {
            // Within each rule, checks stop at the first failure, so a null LoadOptions never
            // reaches the nested validator.
            base.RuleLevelCascadeMode = FluentValidation.CascadeMode.Stop;

            CustomValidators.NotEmpty(RuleFor(x => x), ValidatorMessages.CHECK_INPUTS);

            CustomValidators.MustBeValueObject(
                CustomValidators.NotNull(
                    RuleFor(x => x.PropertyId)),
                id => Id.Create(id, nameof(GetRatingScalesRequest.PropertyId))
                );

            RuleFor(x => x.LoadOptions)
                .NotNull()
                .SetValidator(new BasicLoadOptionsValidator());


        }
    }
}
