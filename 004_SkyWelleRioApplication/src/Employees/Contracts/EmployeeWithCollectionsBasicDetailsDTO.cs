/*
 * Search result entry whose key names either one employee or one employee collection, with its
 * display name.
 */
using Sky.NetCore.Model;

namespace Sky.WelleRio.Application.Employees.Contracts
{
    public class EmployeeWithCollectionsBasicDetailsDTO
    {
        public CollectionItemKey<string> EmployeeKey { get; set; } = null!;
        public string EmployeeName { get; set; } = null!;
    }
}
