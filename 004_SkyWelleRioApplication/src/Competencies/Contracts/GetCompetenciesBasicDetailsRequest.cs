/*
 * Input for fetching basic competency details for one property, with an optional IsActive filter.
 * The validator only checks that PropertyId can be made into an Id value object.
 */
using FluentValidation;
using Sky.NetCore.Exception;
using Sky.NetCore.Web.Extensions;

namespace Sky.WelleRio.Application.Competencies.Contracts;

public class GetCompetenciesBasicDetailsRequest
{
    public int PropertyId { get; set; }

    public bool? IsActive { get; set; }
}

public class GetCompetenciesBasicDetailsRequestValidator : AbstractValidator<GetCompetenciesBasicDetailsRequest>
{
    public GetCompetenciesBasicDetailsRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        // This rule uses NotNull instead of NotEmpty, so a PropertyId of 0 still reaches
        // Id.Create, and Id.Create decides whether 0 is accepted.
        RuleFor(x => x.PropertyId)
            .NotNull()
            .MustBeValueObject(id => Sky.NetCore.Model.ValueObjects.Id.Create(id, "PropertyId"));
    }
}
