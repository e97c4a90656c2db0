using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    /// <summary>
    /// Links a grade to a mapping code on the property's entry in the active Daltedex interface.
    /// </summary>
    public class MapGrade
    {
        private IRepository<Domain.Interfaces.Interface> _interfaceRepo;
        public MapGrade(
            IRepository<Domain.Interfaces.Interface> interfaceRepo
        )
        {
            _interfaceRepo = interfaceRepo;
        }

        public Result<bool, Error> Handle(Id propertyId, Id gradeId, string mappingCode)
        {
            var result = Map(propertyId, gradeId, mappingCode);
            
            if(!result.IsSuccess)
                return result.Error;

            return true;
        }

        /// <summary>
        /// Only the first active Daltedex interface is used. An inactive property entry is reported
        /// before a missing one, and both checks come before any change.
        /// </summary>
        private Result<bool, Error> Map(Id propertyId, Id gradeId, string mappingCode)
        {
            var interfaceResult = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();

            if (interfaceResult.HasNoValue)
                return Error.NotFound("Interface", "Interface", InterfaceType.Daltedex);

            var interfaceProperty = interfaceResult.Value.InterfaceProperties.Where(f => f.PropertyId == propertyId).TryFirst();

            if (interfaceProperty.HasValue && !interfaceProperty.Value.IsActive)
                return Error.InvalidEntityState("InterfaceProperty", propertyId.ToString(), "MappingCode");

            if (interfaceProperty.HasNoValue)
                return Error.NotFound("InterfaceProperty", "InterfaceProperty", propertyId.ToString());

            // Rules on duplicates or on the code's format are left to AddInterfaceGrade. Nothing
            // is saved here.
            var addResult = interfaceProperty.Value.AddInterfaceGrade(gradeId, mappingCode);

            if(addResult.IsFailure)
                return addResult.Error;

            return true;
        }
    }
}
