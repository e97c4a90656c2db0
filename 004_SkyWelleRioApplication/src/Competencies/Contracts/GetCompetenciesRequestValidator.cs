/*
 * Validates GetCompetenciesRequest. The request must be present. PropertyId must be something
 * Id.Create accepts, and LoadOptions must be non-null and pass BasicLoadOptionsValidator. Stop
 * cascade ends each rule at its first failure.
 */
using FluentValidation;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;
using static CSharpFunctionalExtensions.Result;

namespace Sky.WelleRio.Application.Competencies.Contracts;

public class GetCompetenciesRequestValidator : AbstractValidator<GetCompetenciesRequest>
{
    public GetCompetenciesRequestValidator()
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
