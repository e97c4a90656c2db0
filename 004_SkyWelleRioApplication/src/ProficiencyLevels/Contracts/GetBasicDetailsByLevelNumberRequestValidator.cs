/*
 * Validates a by-level-number lookup: the request must be non-empty, Id.Create must accept the
 * property id as an Id value object, and the level number must be at least 1, with each rule
 * stopping at its first failure.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    /// <summary>
    /// GetBasicDetailsByLevelNumberRequest Validator
    /// </summary>
    public class GetBasicDetailsByLevelNumberRequestValidator : AbstractValidator<GetBasicDetailsByLevelNumberRequest>
    {
        /// <summary>
        /// Validates GetBasicDetailsByLevelNumberRequest
        /// </summary>
        public GetBasicDetailsByLevelNumberRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x)
                .NotEmpty();

            RuleFor(x => x.PropertyId)
                .NotNull()
                .MustBeValueObject(id => Id.Create(id, nameof(GetBasicDetailsByLevelNumberRequest.PropertyId)));

            // A level number of 0 or below fails here.
            RuleFor(x => x.LevelNumber).NotNull().GreaterThan(0);
        }
    }
}
