/*
 * Read model of one employee collection: its main and optional alternate name, with the basic
 * details of each member employee.
 */
using Sky.WelleRio.Application.Users.Contracts;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.Employees.Contracts
{
    public class EmployeeCollectionDTO
    {
        public string CollectionName { get; set; } = null!;
        public string? CollectionNameAlternate { get; set; }
        public List<EmployeeBasicDetailsDTO> Employees { get; set; } = [];
    }
}
