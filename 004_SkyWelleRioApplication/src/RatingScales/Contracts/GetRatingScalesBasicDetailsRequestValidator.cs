/*
 * Validates the basic-details request. PropertyId must be non-null and accepted by Id.Create,
 * which is given the property name so errors point at it, and the request itself must not be
 * empty, reported with CHECK_INPUTS.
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
    public class GetRatingScalesBasicDetailsRequestValidator : AbstractValidator<GetRatingScalesBasicDetailsRequest>
    {
        public GetRatingScalesBasicDetailsRequestValidator()
        {
            CustomValidators.MustBeValueObject(CustomValidators.NotNull
            (RuleFor(x => x.PropertyId)),
                x => Id.Create(x, nameof(GetRatingScalesBasicDetailsRequest.PropertyId)));

            CustomValidators.NotEmpty(RuleFor(x=>x), ValidatorMessages.CHECK_INPUTS);
        }
       
    }
}
