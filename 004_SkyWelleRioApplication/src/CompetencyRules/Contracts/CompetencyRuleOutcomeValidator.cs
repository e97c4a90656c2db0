/*
 * Validates one competency entry of an add request. The entry must be present, and both
 * CompetencyId and ProficiencyLevelId must be non-empty and accepted by Id.Create.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.CompetencyRules.Contracts
{
    public class CompetencyRuleOutcomeValidator : AbstractValidator<CompetencyToAdd>
    {
        public CompetencyRuleOutcomeValidator()
        {
            RuleFor(x => x).NotEmpty()
                .NotNull();

            RuleFor(x => x.CompetencyId).NotEmpty()
                .MustBeValueObject(id => Id.Create(id, nameof(CompetencyToAdd.CompetencyId)));

            RuleFor(x => x.ProficiencyLevelId).NotEmpty()
                .MustBeValueObject(id => Id.Create(id, nameof(CompetencyToAdd.ProficiencyLevelId)));
        }
    }
}
