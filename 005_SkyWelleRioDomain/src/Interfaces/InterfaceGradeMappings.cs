/*
 * Records one mapping code that links a grade to a property entry of an interface; its MappingCode
 * is limited to 50 characters, while the other mapping types allow 80.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Interfaces
{
    public class InterfaceGradeMappings : Entity
    {
        public Id InterfaceId { get; set; } = null!;
        public Id PropertyId { get; set; } = null!;
        public Id GradeId { get; set; } = null!;

        [MaxLength(50)]
        public string MappingCode { get; private set; } = null!;

        public InterfaceGradeMappings(Id interfaceId, Id propertyId, Id gradeId, string mappingCode)
        {
            InterfaceId = interfaceId;
            PropertyId = propertyId;
            GradeId = gradeId;
            MappingCode = mappingCode;
        }
    }
}
