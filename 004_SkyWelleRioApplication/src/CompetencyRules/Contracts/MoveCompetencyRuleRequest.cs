/*
 * Request and validator for moving a rule, given only the target rule number.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.CompetencyRules.Contracts
{
    public class MoveCompetencyRuleRequest
    {
        public int MoveToRuleNumber { get; set; }
    }

    public class MoveCompetencyRuleRequestValidator : AbstractValidator<MoveCompetencyRuleRequest>
    {
        public MoveCompetencyRuleRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            // In this chain only GreaterThan(0) can fail on an int, so any target of 1 or more
            // passes.
            RuleFor(x => x.MoveToRuleNumber).NotNull()
                .GreaterThan(0);
        }
    }
}
