/*
 * Collection id and name pair; the id defaults to 0 and the name to null.
 */
namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class GradeCollectionBasicDetailsDTO
    {
        public int CollectionId { get; set; } = 0;
        public string CollectionName { get; set; } = null;
    }
}
