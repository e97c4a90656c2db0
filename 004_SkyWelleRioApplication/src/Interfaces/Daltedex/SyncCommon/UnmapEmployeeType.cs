/*
 * Handle delegates to Unmap and collapses the result to true or the error. Unmap locates the
 * active Daltedex interface, selects that interface's entry for the property, and asks the entry
 * to drop the employee type's mapping code. An error from that domain call is passed back
 * unchanged.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq;


namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    /// <summary>
    /// Removes an employee type mapping code from the active Daltedex interface for one property.
    /// </summary>
    public class UnmapEmployeeType
    {
        private IRepository<Interface> _interfaceRepo;
        public UnmapEmployeeType(
            IRepository<Interface> interfaceRepo)
        {
            _interfaceRepo = interfaceRepo;

        }

        public Result<bool, Error> Handle(Id propertyId, Id employeeTypeId, string mappingCode)
        {

            var result = Unmap(propertyId, employeeTypeId, mappingCode);
            if (!result.IsSuccess)
                return result.Error;

            return true;

        }


        private Result<bool, Error> Unmap(Id propertyId, Id employeeTypeId, string mappingCode)
        {
            // Only the first active interface of type Daltedex is used; with none, the call fails as
            // NotFound.
            var interfaceResult = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();

            if (interfaceResult.HasNoValue)
                return Error.NotFound("Interface", "Interface", InterfaceType.Daltedex);

            // The first interface property with a matching PropertyId is used; any later entries
            // for the same property are ignored.
            var interfaceProperty = interfaceResult.Value.InterfaceProperties.Where(f => f.PropertyId == propertyId).TryFirst();

            // An inactive property is refused with InvalidEntityState before the NotFound test for
            // a missing one. Checking HasValue first keeps Value from being read on an empty
            // result.
            if (interfaceProperty.HasValue && !interfaceProperty.Value.IsActive)
                return Error.InvalidEntityState("InterfaceProperty", propertyId.ToString(), "MappingCode");
            if (interfaceProperty.HasNoValue)
                return Error.NotFound("InterfaceProperty", "InterfaceProperty", propertyId.ToString());

            // This is the only change the method makes, so nothing is altered when the interface
            // or property checks fail.
            var result = interfaceProperty.Value.RemoveInterfaceEmployeeType(employeeTypeId, mappingCode);
            if (result.IsFailure)
                return result.Error;


            return true;

        }
    }
}
