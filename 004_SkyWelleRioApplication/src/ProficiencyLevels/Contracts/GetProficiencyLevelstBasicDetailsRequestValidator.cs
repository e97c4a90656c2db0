/*
 * Validates a basic-details request: apart from the object being non-empty, only the property id
 * is checked, first for presence and then by whether Id.Create accepts it as an Id value object.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    /// <summary>
    /// GetProficiencyLevelstBasicDetailsRequest Validator
    /// </summary>
    public class GetProficiencyLevelstBasicDetailsRequestValidator : AbstractValidator<GetProficiencyLevelstBasicDetailsRequest>
    {
        /// <summary>
        /// Validates GetProficiencyLevelstBasicDetailsRequest
        /// </summary>
        public GetProficiencyLevelstBasicDetailsRequestValidator()
        {
            // Stop ends each rule's chain at its first failure.
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x)
                .NotEmpty();

            RuleFor(x => x.PropertyId)
                .NotNull()
                .MustBeValueObject(id => Id.Create(id, nameof(GetProficiencyLevelstBasicDetailsRequest.PropertyId)));
        }
    }
}
