/*
 * Defines the request for creating a position collection under a property, with FluentValidation
 * rules that require a non-zero property id, a name of 1 to 50 non-blank characters, an optional
 * alternate name of at most 50, and non-zero position ids. With rule-level Stop, each rule chain
 * reports its first failure, while the other rules still run.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Positions.Contracts;

public class AddPositionCollectionRequest
{
    public int PropertyId { get; set; }
    public string CollectionName { get; set; } = null!;
    public string? CollectionNameAlternate { get; set; }

    public List<int> PositionIds { get; set; } = null!;
}

public class AddPositionCollectionRequestValidator : AbstractValidator<AddPositionCollectionRequest>
{
    public AddPositionCollectionRequestValidator()
    {
        // Stop validation in this class early if one validation with a cascade fails.
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.PropertyId)
            .NotEmpty()
            .MustBeValueObject(x => Id.Create(x, "PropertyId"));

        RuleFor(x => x.CollectionName)
            .NotEmpty()
            .MaximumLength(50);

        RuleFor(x => x.CollectionNameAlternate)
            .MaximumLength(50);

        // Each element is checked on its own. For ids [4, 0] the second fails NotEmpty, and its
        // Id.Create check is then skipped.
        RuleForEach(x => x.PositionIds)
            .NotEmpty()
            .MustBeValueObject(x => Id.Create(x, "PositionId"));
    }
}
