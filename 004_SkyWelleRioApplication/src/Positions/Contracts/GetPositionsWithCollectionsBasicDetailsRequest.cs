/*
 * Holds a property id and BasicLoadOptions and validates both: the id through the Id.Create rule,
 * and the options through BasicLoadOptionsValidator.
 */
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;
using FluentValidation;

namespace Sky.WelleRio.Application.Positions.Contracts;

public class GetPositionsWithCollectionsBasicDetailsRequest
{
    public int PropertyId { get; set; }
    public BasicLoadOptions LoadOptions { get; set; } = null!;
}

public class GetPositionsWithCollectionsBasicDetailsRequestValidator : AbstractValidator<GetPositionsWithCollectionsBasicDetailsRequest>
{
    public GetPositionsWithCollectionsBasicDetailsRequestValidator()
    {
        // Stop validation in this class early if one validation with a cascade fails.
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.PropertyId)
            .NotNull()
            .MustBeValueObject(id => Id.Create(id, "PropertyId"));

        // A null LoadOptions stops this rule at NotNull, giving a single error instead of reaching
        // the child validator.
        RuleFor(x => x.LoadOptions)
            .NotNull()
            .SetValidator(new BasicLoadOptionsValidator());
    }
}
