/*
 * Defines the payload for adding a position to a property with a list of grade ids, plus two
 * validators. The request validator checks the property id through the Id.Create rule, a required
 * name of up to 50 characters and an optional alternate name. PositionGradeValidator applies the
 * Id.Create rule to one grade's id.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Positions.Contracts;

public class AddPositionRequest
{
    public int PropertyId { get; set; }
    public string PositionName { get; set; } = null!;
    public string? PositionNameAlternate { get; set; }

    public List<PositionGrade> PositionGrades { get; set; } = null!;
}

/// <summary>
/// Wraps one grade id so that a single grade entry can be checked by PositionGradeValidator.
/// </summary>
public class PositionGrade
{
    public int GradeId { get; set; }
}

public class AddPositionRequestValidator : AbstractValidator<AddPositionRequest>
{
    public AddPositionRequestValidator()
    {
        // Stop validation in this class early if one validation with a cascade fails.
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.PropertyId)
            .NotNull()
            .MustBeValueObject(id => Id.Create(id, "PropertyId"));

        RuleFor(x => x.PositionName)
            .NotEmpty()
            .MaximumLength(50);

        // A null alternate name passes, because FluentValidation's length check ignores null
        // values.
        RuleFor(x => x.PositionNameAlternate)
            .MaximumLength(50);
    }
}

public class PositionGradeValidator : AbstractValidator<PositionGrade>
{
    public PositionGradeValidator()
    {
        // Stop validation in this class early if one validation with a cascade fails.
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x.GradeId)
            .NotNull()
            .MustBeValueObject(id => Id.Create(id, "GradeId"));
    }
}
