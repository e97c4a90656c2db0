/*
 * Validates GetTabularCompetenciesRequest with the same rules as the plain competencies request:
 * PropertyId must form a valid Id, and LoadOptions must pass BasicLoadOptionsValidator. The error
 * name comes from GetCompetenciesRequest, but nameof still yields "PropertyId".
 */
using FluentValidation;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;
using static CSharpFunctionalExtensions.Result;

namespace Sky.WelleRio.Application.Competencies.Contracts;

public class GetTabularCompetenciesRequestValidator : AbstractValidator<GetTabularCompetenciesRequest>
{
    public GetTabularCompetenciesRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.PropertyId)
            .NotNull()
            .MustBeValueObject(id => Id.Create(id, nameof(GetCompetenciesRequest.PropertyId)));

        RuleFor(x => x.LoadOptions)
            .NotNull()
            .SetValidator(new BasicLoadOptionsValidator());
    }
}
