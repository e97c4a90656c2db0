/*
 * Records one mapping code that links an employee type to a property entry of an interface; the
 * ids have public setters, but MappingCode can only be set in the constructor.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Interfaces
{
    public class InterfaceEmployeeTypeMappings : Entity
    {
        public Id InterfaceId { get; set; } = null!;
        public Id PropertyId { get; set; } = null!;
        public Id EmployeeTypeId { get; set; } = null!;

        [MaxLength(80)]
        public string MappingCode { get; private set; } = null!;

        public InterfaceEmployeeTypeMappings(Id interfaceId,Id propertyId,Id employeeTypeId, string mappingCode)
        {
            InterfaceId = interfaceId;
            PropertyId = propertyId;
            EmployeeTypeId = employeeTypeId;
            MappingCode = mappingCode;
        }
    }
}
