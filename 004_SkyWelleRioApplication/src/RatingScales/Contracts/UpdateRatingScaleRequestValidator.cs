/*
 * Validates UpdateLikertRatingScaleRequest despite the class name. It requires a non-empty
 * request, a name of at most 30 characters, an alternate name of at most 30, and a non-empty score
 * list, stopping each rule at its first failure.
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
    public class UpdateRatingScaleRequestValidator : AbstractValidator<UpdateLikertRatingScaleRequest>
    {
        public UpdateRatingScaleRequestValidator()
        {
            base.RuleLevelCascadeMode = FluentValidation.CascadeMode.Stop;
            CustomValidators.NotEmpty(RuleFor(x => x), ValidatorMessages.CHECK_INPUTS);

            CustomValidators.MaximumLength(CustomValidators.NotEmpty(RuleFor(x => x.RatingScaleName))
             , 30);

            CustomValidators.MaximumLength(RuleFor(x => x.RatingScaleNameAlternate)
                , 30);


            CustomValidators.NotNull(RuleFor(x => x.NumberOfScores));                      
            CustomValidators.NotEmpty(RuleFor(x => x.RatingScaleScores));

            // Each score goes through RatingScaleScoreValidator; no rule here ties NumberOfScores
            // to the length of the list.
            RuleForEach(x => x.RatingScaleScores)
                .SetValidator(new RatingScaleScoreValidator());

        }
    }
}
