using FluentValidation;

namespace Sky.WelleRio.Application.Positions.Contracts;

public class PositionGradesRequest
{
    public bool DisplayAlternateNames { get; set; }
}

/// <summary>
/// Only checks that the request itself is not empty.
/// </summary>
public class PositionGradesValidator : AbstractValidator<PositionGradesRequest>
{
    public PositionGradesValidator()
    {
        // Stop validation in this class early if one validation with a cascade fails.
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();
    }
}
