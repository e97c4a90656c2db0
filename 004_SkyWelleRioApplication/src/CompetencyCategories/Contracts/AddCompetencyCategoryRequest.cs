/*
 * Carries the input for creating a category: the property, its order, its name and an optional
 * alternate name.
 */
namespace Sky.WelleRio.Application.CompetencyCategories.Contracts
{
    public class AddCompetencyCategoryRequest
    {
        public int PropertyId { get; set; }
        public int CategoryOrder { get; set; }
        public string CategoryName { get; set; } = null!;
        public string? CategoryNameAlternate { get; set; }
    }
}
