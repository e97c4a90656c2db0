/*
 * Records one mapping code that links a position and a position state to a property entry of an
 * interface; both ids are stored together, and the constructor stores every value as given,
 * without checks.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Interfaces
{
    public class InterfacePositionMappings : Entity
    {
        public Id InterfaceId { get; set; } = null!;
        public Id PropertyId { get; set; } = null!;
        public Id PositionId { get; set; } = null!;
        public Id PositionStateId { get; set; } = null!;

        [MaxLength(80)]
        public string MappingCode { get; private set; } = null!;

        public InterfacePositionMappings(Id interfaceId, Id propertyId, Id positionId,Id positionStateId, string mappingCode)
        {
            InterfaceId = interfaceId;
            PropertyId = propertyId;
            PositionId = positionId;
            PositionStateId = positionStateId;
            MappingCode = mappingCode;
        }
    }
}
