using Sky.NetCore.Model.ValueObjects;
using FluentValidation;

namespace Sky.WelleRio.Application.Positions.Contracts;

public class GetPositionCollectionsRequest
{
    public int PropertyId { get; set; }
}

/// <summary>
/// The request carries only the property id, which must build an Id value object.
/// </summary>
public class GetPositionCollectionsRequestValidator : AbstractValidator<GetPositionCollectionsRequest>
{
    public GetPositionCollectionsRequestValidator()
    {
        // Stop validation in this class early if one validation with a cascade fails.

        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();
        
        RuleFor(x => x.PropertyId)
            .NotNull()
            .MustBeValueObject(id => Id.Create(id, "PropertyId"));
    }
}
