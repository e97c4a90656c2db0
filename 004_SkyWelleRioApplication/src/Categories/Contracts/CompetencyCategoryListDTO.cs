/*
 * Holds a category's property id, category id, display order and name, with no alternate name.
 */
namespace Sky.WelleRio.Application.Categories.Contracts
{
    public class CompetencyCategoryListDTO
    {
        public int PropertyId { get; set; }
        public int CategoryId { get; set; }
        public int CategoryOrder { get; set; }
        public string CategoryName { get; set; } = null!;
    }
}
