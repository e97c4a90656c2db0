/*
 * Validates a numeric-scale update, stopping each rule at its first failure. The request must be
 * non-empty, the name required and at most 30 characters, the alternate name at most 30, and both
 * anchor labels required and at most 20.
 */
using FluentValidation;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Resources.Validations;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.RatingScales.Contracts
{
    public class UpdateNumericRatingScaleRequestValidator : AbstractValidator<UpdateNumericRatingScaleRequest>
    {
        public UpdateNumericRatingScaleRequestValidator()
        {
            base.RuleLevelCascadeMode = FluentValidation.CascadeMode.Stop;
            CustomValidators.NotEmpty(RuleFor(x => x), ValidatorMessages.CHECK_INPUTS);

            CustomValidators.MaximumLength(CustomValidators.NotEmpty(RuleFor(x => x.RatingScaleName))
             , 30);

            // Only a length limit applies, so a null or empty alternate name passes here.
            CustomValidators.MaximumLength(RuleFor(x => x.RatingScaleNameAlternate)
                , 30);

            // No rule here relates RangeFrom, RangeTo and StepSize to one another.
            CustomValidators.NotNull(RuleFor(x => x.RangeFrom));
            CustomValidators.NotNull(RuleFor(x => x.RangeTo));
            CustomValidators.NotNull(RuleFor(x => x.StepSize));

            CustomValidators.MaximumLength(CustomValidators.NotEmpty(RuleFor(x => x.AnchorLabelFrom))
               , 20);

            CustomValidators.MaximumLength(CustomValidators.NotEmpty(RuleFor(x => x.AnchorLabelTo))
            , 20);

        }
    }
}
