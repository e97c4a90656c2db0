/*
 * Checks an add-level request with FluentValidation rules, where each property's chain of checks
 * stops at its first failure, so later checks only see input that passed the earlier ones.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    /// <summary>
    /// AddProficiencyLevelRequest Validator
    /// </summary>
    public class AddProficiencyLevelRequestValidator : AbstractValidator<AddProficiencyLevelRequest>
    {
        /// <summary>
        /// Validates AddProficiencyLevelRequest
        /// </summary>
        public AddProficiencyLevelRequestValidator()
        {
            // With Stop, a null LevelName is reported once by NotEmpty, and MaximumLength never
            // runs on it.
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x)
                .NotEmpty();

            RuleFor(x => x.PropertyId)
                .NotNull()
                .MustBeValueObject(id => Id.Create(id, nameof(AddProficiencyLevelRequest.PropertyId)));

            // Level numbers start at 1: 0 or -3 fails GreaterThan(0).
            RuleFor(x => x.LevelNumber).NotNull().GreaterThan(0);

            RuleFor(x => x.LevelName)
                .NotEmpty()
                .MaximumLength(20);

            RuleFor(x => x.LevelNameAlternate)
                .MaximumLength(20);

            // Color.Create runs only after NotEmpty passes, so it never receives a null or blank
            // string.
            RuleFor(x => x.Color)
                .NotEmpty()
                .MustBeValueObject(Color.Create);
        }
    }
}
