/*
 * Pairs a collection's id with its name for listings.
 */
namespace Sky.WelleRio.Application.Employees.Contracts
{
    public class EmployeeCollectionsBasicDetailsDTO
    {
        public int CollectionId { get; set; }
        public string CollectionName { get; set; } = null!;
    }
}
