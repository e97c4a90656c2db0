/*
 * Records one mapping code that links an admin unit to a property entry of an interface, with
 * MappingCode settable only through the constructor and no checks on the values given.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Interfaces
{
    public class InterfaceAdminUnitMappings : Entity
    {
        public Id InterfaceId { get; set; } = null!;
        public Id PropertyId { get; set; } = null!;
        public Id AdminUnitId { get; set; } = null!;

        [MaxLength(80)]
        public string MappingCode { get; private set; } = null!;

        public InterfaceAdminUnitMappings(Id interfaceId,Id propertyId,Id adminUnitId, string mappingCode)
        {
            InterfaceId = interfaceId;
            PropertyId = propertyId;
            AdminUnitId = adminUnitId;
            MappingCode = mappingCode;
        }
    }
}
