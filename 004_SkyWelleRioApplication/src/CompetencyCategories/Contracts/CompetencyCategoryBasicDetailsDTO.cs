/*
 * Holds just a category's id and name.
 */
namespace Sky.WelleRio.Application.CompetencyCategories.Contracts
{
    public class CompetencyCategoryBasicDetailsDTO
    {
        public int CategoryId { get; set; }
        public string CategoryName { get; set; } = null!;
    }
}
