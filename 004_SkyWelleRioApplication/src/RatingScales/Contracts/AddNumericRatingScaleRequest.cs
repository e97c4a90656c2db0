/*
 * Defines the request body for adding a numeric rating scale given by a range, a step size and two
 * anchor labels, with FluentValidation rules that mainly bound its text fields. The Stop cascade
 * makes each rule chain report only its first failure.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.RatingScales.Contracts;

public class AddNumericRatingScaleRequest
{
    public int PropertyId { get; set; }
    public string RatingScaleName { get; set; } = null!;
    public string? RatingScaleNameAlternate { get; set; }
    public int RangeFrom { get; set; }
    public int RangeTo { get; set; }
    public int StepSize { get; set; }
    public string AnchorLabelFrom { get; set; } = null!;
    public string AnchorLabelTo { get; set; } = null!;
}

public class AddNumericRatingScaleRequestValidator : AbstractValidator<AddNumericRatingScaleRequest>
{
    public AddNumericRatingScaleRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.PropertyId)
            .NotNull()
            .MustBeValueObject(id => Id.Create(id, nameof(AddNumericRatingScaleRequest.PropertyId)));

        RuleFor(x => x.RatingScaleName)
            .NotEmpty()
            .MaximumLength(30);

        // Optional: a null alternate name passes the length check.
        RuleFor(x => x.RatingScaleNameAlternate)
            .MaximumLength(30);

        RuleFor(x => x.RangeFrom)
            .NotNull();

        RuleFor(x => x.RangeTo)
            .NotNull();

        RuleFor(x => x.StepSize)
            .NotNull();

        // Both anchor labels are required and capped at 20 characters, which is shorter than the
        // 30 allowed for the scale name.
        RuleFor(x => x.AnchorLabelFrom)
            .NotEmpty()
            .MaximumLength(20);

        RuleFor(x => x.AnchorLabelTo)
            .NotEmpty()
            .MaximumLength(20);
    }
}
