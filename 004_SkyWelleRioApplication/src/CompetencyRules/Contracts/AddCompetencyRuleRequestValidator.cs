/*
 * Validates a request to add a competency rule: the property id, rule number, optional admin unit,
 * position and grade keys, position state and the list of competencies. Optional parts are checked
 * only when present. Each competency is run through CompetencyRuleOutcomeValidator, and its weight
 * is checked as well when weights are not equal.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.CompetencyRules.Contracts
{
    public class AddCompetencyRuleRequestValidator : AbstractValidator<AddCompetencyRuleRequest>
    {
        public AddCompetencyRuleRequestValidator()
        {
            // Stop ends each rule chain at its first failure. For example, PropertyId 0 reports
            // only NotEmpty and never reaches Id.Create.
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.PropertyId).NotEmpty()
                .MustBeValueObject(id => Id.Create(id, nameof(AddCompetencyRuleRequest.PropertyId)));

            RuleFor(x => x.RuleNumber).NotEmpty()
                .GreaterThan(0);

            // A null AdminUnitId skips this rule. A value must be above zero, so 0 fails.
            RuleFor(x => x.AdminUnitId).NotEmpty()
                .GreaterThan(0)
                .When(x => x.AdminUnitId.HasValue);

            // The When guards run the Key lambdas only on a key object that is present. A null
            // PositionKey or GradeKey skips both its Key and Type checks.
            RuleFor(x => x.PositionKey.Key).NotEmpty()
                .GreaterThan(0)
                .When(x => x.PositionKey != null);

            RuleFor(x => x.GradeKey.Key).NotEmpty()
                .GreaterThan(0)
                .When(x => x.GradeKey != null);

            RuleFor(x => x.PositionKey.Type).NotEmpty()
                .IsInEnum()
                .When(x => x.PositionKey?.Key != null);

            RuleFor(x => x.GradeKey.Type).NotEmpty()
                .IsInEnum()
                .When(x => x.GradeKey?.Key != null);

            RuleFor(x => x.PositionState).NotEmpty()
                .IsInEnum()
                .When(x => x.PositionState.HasValue);

            #region Competencies

            RuleFor(x => x.Competencies).NotEmpty();
            this.RuleForEach(x => x.Competencies)
                .SetValidator(new CompetencyRuleOutcomeValidator());

            // Weights are checked only when HasEqualWeightCompetencies is false. When it is true,
            // any weight passes.
            this.RuleForEach(x => x.Competencies).ChildRules(competency => {
                competency.RuleFor(c => c.Weight).NotEmpty()
                .GreaterThanOrEqualTo(0);
            }).When(x => !x.HasEqualWeightCompetencies);

            #endregion
        }
    }
}
