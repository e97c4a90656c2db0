/*
 * Request body for renaming a category. The validator requires a primary name and limits both
 * names to 50 characters.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.CompetencyCategories.Contracts
{
    public class UpdateCompetencyCategoryRequest
    {
        /// <summary>
        /// The null! default only satisfies nullable analysis. The NotEmpty rule below rejects a
        /// missing or empty name.
        /// </summary>
        public string CategoryName { get; set; } = null!;
        public string? CategoryNameAlternate { get; set; }
    }

    public class UpdateCompetencyCategoryRequestValidator : AbstractValidator<UpdateCompetencyCategoryRequest>
    {
        public UpdateCompetencyCategoryRequestValidator()
        {
           RuleLevelCascadeMode = CascadeMode.Stop;

           RuleFor(x => x).NotEmpty();

           RuleFor(x => x.CategoryName).NotEmpty()
                                       .MaximumLength(50);

           // The alternate name is optional. FluentValidation's length check passes null, so only
           // a non-null value over 50 characters fails.
           RuleFor(x => x.CategoryNameAlternate).MaximumLength(50);
        }
    }
}
