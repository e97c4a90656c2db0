/*
 * Checks an update to a competency rule, where most fields are optional and are checked only when
 * supplied. The admin unit, position key and grade key must be positive when present. Position and
 * grade types, plus the position state, must be defined, non-default enum values. A supplied
 * competency list has each item checked by the validator below, and each item also needs a weight
 * unless HasEqualWeightCompetencies is true.
 */
using FluentValidation;
using Sky.NetCore.Model;
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.CompetencyRules.Contracts
{
    public class UpdateCompetencyRuleRequestValidator : AbstractValidator<UpdateCompetencyRuleRequest>
    {


        public UpdateCompetencyRuleRequestValidator()
        {
            // Each rule chain stops at its first failure, so a zero key reports only the NotEmpty
            // error and not the GreaterThan error as well.
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.AdminUnitId).NotEmpty().GreaterThan(0)
                .When(x => x.AdminUnitId.HasValue);

            RuleFor(x => x.PositionKey.Key).NotEmpty().GreaterThan(0)
                .When(x => x.PositionKey != null);

            RuleFor(x => x.GradeKey.Key).NotEmpty().GreaterThan(0)
                .When(x => x.GradeKey != null);

            // The type is checked only when the key is positive, so a bad key produces just the
            // key error.
            RuleFor(x => x.PositionKey.Type).NotEmpty().IsInEnum()
                .When(x => x.PositionKey != null && x.PositionKey.Key > 0);

            RuleFor(x => x.GradeKey.Type).NotEmpty().IsInEnum()
                .When(x => x.GradeKey != null && x.GradeKey.Key > 0);

            RuleFor(x => x.PositionState).NotEmpty().IsInEnum()
                .When(x => x.PositionState.HasValue);


            When(x => x.Competencies != null, ValidateCompetencies);         
        }


        private void ValidateCompetencies()
        {
            RuleForEach(x => x.Competencies).SetValidator(new CompetencyRuleOutcomeForUpdateValidator());

            // This weight rule is registered only for requests whose HasEqualWeightCompetencies is
            // false.
            When(x => !x.HasEqualWeightCompetencies, () =>
            {
                RuleForEach(x => x.Competencies).ChildRules(competency =>
                {
                    competency.RuleFor(c => c.Weight).NotEmpty().GreaterThanOrEqualTo(0);
                });
            });
        }
    }

    /// <summary>
    /// No cascade mode is set here, so one field can report several errors at once.
    /// </summary>
    public class CompetencyRuleOutcomeForUpdateValidator : AbstractValidator<CompetencyToUpdate>
    {
        public CompetencyRuleOutcomeForUpdateValidator()
        {
            RuleFor(x => x).NotEmpty().NotNull();

            // A missing outcome id is allowed, but a present one must be positive.
            RuleFor(x => x.RuleOutcomeId).NotEmpty().GreaterThan(0)
                .When(x => x.RuleOutcomeId.HasValue);

            RuleFor(x => x.CompetencyId).NotEmpty().MustBeValueObject(id => Id.Create(id, nameof(CompetencyToUpdate.CompetencyId)));

            RuleFor(x => x.ProficiencyLevelId).NotEmpty().MustBeValueObject(id => Id.Create(id, nameof(CompetencyToUpdate.ProficiencyLevelId)));

            RuleFor(x => x.EntityState).NotEmpty();
        }

    }

}
