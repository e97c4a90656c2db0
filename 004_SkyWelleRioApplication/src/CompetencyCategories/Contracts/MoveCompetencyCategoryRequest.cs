/*
 * Request body for moving a category, holding only the target order, plus a validator that
 * requires that order to be positive.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.CompetencyCategories.Contracts
{
    public class MoveCompetencyCategoryRequest
    {
        public int MoveToCategoryOrder { get; set; }
    }

    public class MoveCompetencyCategoryRequestValidator : AbstractValidator<MoveCompetencyCategoryRequest>
    {
        public MoveCompetencyCategoryRequestValidator()
        {
           RuleLevelCascadeMode = CascadeMode.Stop;

           RuleFor(x => x).NotEmpty();

           // Only the lower bound is checked here. The move handler's CanHandle rejects orders
           // above the last existing category.
           RuleFor(x => x.MoveToCategoryOrder).NotNull()
                                              .GreaterThan(0);
        }
    }
}
