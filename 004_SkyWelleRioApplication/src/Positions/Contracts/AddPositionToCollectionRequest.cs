using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Positions.Contracts;

public class AddPositionToCollectionRequest
{
    public int PositionId { get; set; }
}

/// <summary>
/// PositionId must be non-zero and must build an Id value object.
/// </summary>
public class AddPositionToCollectionRequestValidator : AbstractValidator<AddPositionToCollectionRequest>
{
    public AddPositionToCollectionRequestValidator()
    {
        // Stop validation in this class early if one validation with a cascade fails.
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.PositionId)
            .NotEmpty()
            .MustBeValueObject(x => Id.Create(x, "PositionId"));
    }
}
