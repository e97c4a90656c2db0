/*
 * Defines the request for listing a property's positions, with a nullable IsActive flag and
 * BasicLoadOptions. It validates the property id through the Id.Create rule and the options
 * through their own validator.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Positions.Contracts;

public class GetPositionsRequest
{
    public int PropertyId { get; set; }
    public bool? IsActive { get; set; }
    public BasicLoadOptions LoadOptions { get; set; } = null!;
}

public class GetPositionsRequestValidator : AbstractValidator<GetPositionsRequest>
{
    public GetPositionsRequestValidator()
    {
        // Stop validation in this class early if one validation with a cascade fails.
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.PropertyId)
            .NotNull()
            .MustBeValueObject(id => Id.Create(id, "PropertyId"));

        // Because NotNull comes first under rule-level Stop, a null LoadOptions yields one error
        // and never reaches BasicLoadOptionsValidator.
        RuleFor(x => x.LoadOptions)
            .NotNull()
            .SetValidator(new BasicLoadOptionsValidator());
    }
}
