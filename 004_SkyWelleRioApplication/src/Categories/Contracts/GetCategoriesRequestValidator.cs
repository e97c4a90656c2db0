/*
 * Checks a request to fetch a property's categories. The request object must be present, and its
 * property id must be accepted by Id.Create, which also receives the property name. Each rule
 * chain stops at its first failing check.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using Sky.WelleRio.Application.Categories.Contracts;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Categories.Contracts
{
    public class GetCategoriesRequestValidator : AbstractValidator<GetCompetencyCategoriesRequest>
    {
        public GetCategoriesRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.PropertyId)
                .NotNull()
                .MustBeValueObject(id => Id.Create(id, nameof(GetCompetencyCategoriesRequest.PropertyId)));
        }
    }
}
