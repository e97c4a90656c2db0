/*
 * Validates an update with the same rules used when adding: the name is required and at most 20
 * characters, the alternate name is optional but also at most 20, and the color must be non-empty
 * and accepted by Color.Create.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    /// <summary>
    /// UpdateProficiencyLevel Validator
    /// </summary>
    public class UpdateProficiencyLevelRequestValidator : AbstractValidator<UpdateProficiencyLevelRequest>
    {
        /// <summary>
        /// Validates UpdateProficiencyLevel
        /// </summary>
        public UpdateProficiencyLevelRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x)
                .NotEmpty();
                       

            RuleFor(x => x.LevelName)
                .NotEmpty()
                .MaximumLength(20);

            RuleFor(x => x.LevelNameAlternate)
                .MaximumLength(20);

            RuleFor(x => x.Color)
                 .NotEmpty()
                 .MustBeValueObject(Color.Create);
        }
    }
}
