/*
 * Checks a new-category request. The property id must pass Id.Create, the order must be above
 * zero, and the name must be non-blank and at most 50 characters.
 */
using FluentValidation;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.CompetencyCategories.Contracts
{
    public class AddCompetencyCategoryRequestValidator : AbstractValidator<AddCompetencyCategoryRequest>
    {

        public AddCompetencyCategoryRequestValidator()
        {
            // With this set, a field reports only its first failing check.
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.PropertyId)
                .NotNull()
                .MustBeValueObject(id => Id.Create(id, nameof(AddCompetencyCategoryRequest.PropertyId)));

            RuleFor(x => x.CategoryOrder)
                .NotNull()
                .GreaterThan(0);

            RuleFor(x => x.CategoryName)
                .NotEmpty()
                .MaximumLength(50);

            // There is no NotEmpty here, so a null alternate name is allowed, because
            // MaximumLength skips null values.
            RuleFor(x => x.CategoryNameAlternate)
                .MaximumLength(50);
        }
    }
}
