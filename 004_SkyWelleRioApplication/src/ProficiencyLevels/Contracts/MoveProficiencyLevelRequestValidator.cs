/*
 * Validates a move request: the object must be non-empty and the target level number must be
 * greater than zero, so a move to level 0 or below is rejected.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    /// <summary>
    /// MoveProficiencyLevelRequest Validator
    /// </summary>
    public class MoveProficiencyLevelRequestValidator : AbstractValidator<MoveProficiencyLevelRequest>
    {
        /// <summary>
        /// Validates MoveProficiencyLevelRequest
        /// </summary>
        public MoveProficiencyLevelRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            this
                .RuleFor(x => x)
                .NotEmpty();

            // Target positions count from 1.
            this
                .RuleFor(x => x.MoveToLevelNumber)
                .NotNull()
                .GreaterThan(0);
        }
    }
}
