/*
 * Handle delegates to Map and reduces its outcome to true or the error. Map finds the active
 * Daltedex interface and picks that interface's entry for the given property. It then asks that
 * entry to record the employee type with the mapping code, and returns any failure of that domain
 * call as it is.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using System.Linq;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    /// <summary>
    /// Maps an employee type to a code of the active Daltedex interface for one property.
    /// </summary>
    public class MapEmployeeType
    {
        private IRepository<Interface> _interfaceRepo;
        public MapEmployeeType(
            IRepository<Interface> interfaceRepo)
        {
            _interfaceRepo = interfaceRepo;
        }

        public Result<bool, Error> Handle(Id propertyId, Id employeeTypeId, string mappingCode)
        {

            var result = Map(propertyId, employeeTypeId, mappingCode);
            if (!result.IsSuccess)
                return result.Error;

            return true;

        }


        private Result<bool, Error> Map(Id propertyId, Id employeeTypeId, string mappingCode)
        {
            // Only the first active interface of type Daltedex is used; with none, the call fails as
            // NotFound.
            var interfaceResult = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();

            if (interfaceResult.HasNoValue)
                return Error.NotFound("Interface", "Interface", InterfaceType.Daltedex);

            // Takes the first interface property whose PropertyId equals the requested one, so a
            // property listed twice is resolved by its first entry.
            var interfaceProperty = interfaceResult.Value.InterfaceProperties.Where(f => f.PropertyId == propertyId).TryFirst();

            // A property that exists but is inactive is rejected as InvalidEntityState, whereas
            // one absent from the interface fails as NotFound. The HasValue test guards the Value
            // access.
            if (interfaceProperty.HasValue && !interfaceProperty.Value.IsActive)
                return Error.InvalidEntityState("InterfaceProperty", propertyId.ToString(), "MappingCode");
            if (interfaceProperty.HasNoValue)
                return Error.NotFound("InterfaceProperty", "InterfaceProperty", propertyId.ToString());

            var result = interfaceProperty.Value.AddEmployeeType(employeeTypeId, mappingCode);
            if (result.IsFailure)
                return result.Error;

            
            return true;

        }
    }
}
