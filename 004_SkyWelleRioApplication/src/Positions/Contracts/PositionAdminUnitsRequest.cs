/*
 * Carries a property id and a position id, and checks both through the Id.Create rule. Under
 * rule-level Stop, each id reports at most one error.
 */
using Sky.NetCore.Model.ValueObjects;
using FluentValidation;

namespace Sky.WelleRio.Application.Positions.Contracts;

public class PositionAdminUnitsRequest
{
    public int PropertyId { get; set; }
    public int PositionId { get; set; }

}

public class PositionAdminUnitsRequestValidator : AbstractValidator<PositionAdminUnitsRequest>
{
    public PositionAdminUnitsRequestValidator()
    {
        // Stop validation in this class early if one validation with a cascade fails.
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.PropertyId)
            .NotNull()
            .MustBeValueObject(id => Id.Create(id, "PropertyId"));

        // This rule runs independently of the PropertyId rule, so a failure there does not skip
        // this check.
        RuleFor(x => x.PositionId)
            .NotNull()
            .MustBeValueObject(id => Id.Create(id, "PositionId"));
    }
}
