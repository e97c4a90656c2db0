/*
 * Holds one category's property id, category id, display order, name and optional alternate name.
 */
namespace Sky.WelleRio.Application.Categories.Contracts
{
    public class CompetencyCategoryDTO
    {
        public int PropertyId { get; set; }
        public int CategoryId { get; set; }
        public int CategoryOrder { get; set; }
        public string CategoryName { get; set; } = null!;
        public string? CategoryNameAlternate { get; set; }
    }
}
