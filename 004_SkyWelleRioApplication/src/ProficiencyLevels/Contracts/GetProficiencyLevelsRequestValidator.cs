/*
 * Validates a level listing request: the property id must pass Id.Create, and LoadOptions must be
 * present before BasicLoadOptionsValidator checks its contents, so a null value is reported once
 * as missing rather than passed to the nested validator.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    /// <summary>
    /// GetProficiencyLevelsRequest Validator
    /// </summary>
    public class GetProficiencyLevelsRequestValidator : AbstractValidator<GetProficiencyLevelsRequest>
    {
        /// <summary>
        /// Validates GetProficiencyLevelsRequest
        /// </summary>
        public GetProficiencyLevelsRequestValidator()
        {
            // Each rule stops at its first failing check.
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x)
                .NotEmpty();

            RuleFor(x => x.PropertyId)
                .NotNull()
                .MustBeValueObject(id => Id.Create(id, nameof(GetProficiencyLevelsRequest.PropertyId)));

            RuleFor(x => x.LoadOptions)
                .NotNull()
                .SetValidator(new BasicLoadOptionsValidator());

        }
    }
}
