/*
 * Removes the mapping through the same lookups used for mapping. Handle forwards to Unmap and
 * turns its outcome into true or the error. Unmap finds the first active Daltedex interface and
 * that interface's entry for the property, rejects an inactive entry and then calls
 * RemoveInterfaceAdminUnit on it.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    /// <summary>
    /// Removes the link between an admin unit and a mapping code on the active Daltedex interface for
    /// the property.
    /// </summary>
    public class UnmapAdminUnit
    {
        private IRepository<Interface> _interfaceRepo;
        public UnmapAdminUnit(IRepository<Interface> interfaceRepo)
        {
            _interfaceRepo = interfaceRepo;
        }
        public Result<bool, Error> Handle(Id propertyId, Id adminUnitId, string mappingCode)
        {
            var adminUnitResult = Unmap(propertyId, adminUnitId, mappingCode);
            if (!adminUnitResult.IsSuccess)
                return adminUnitResult.Error;

            return true;
        }
        /// <summary>
        /// The checks run in order. A missing interface gives NotFound, an inactive property entry
        /// gives InvalidEntityState, and a missing entry gives NotFound.
        /// </summary>
        private Result<bool, Error> Unmap(Id propertyId, Id adminUnitId, string mappingCode)
        {
            var iface = _interfaceRepo
            .Find(new Domain.Grades.Specifications.ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex))
            .TryFirst();

            if (iface.HasNoValue)
                return Error.NotFound(nameof(Interface), nameof(Interface), InterfaceType.Daltedex);


            // Only the first entry that matches the property is considered.
            var interfaceProperty = iface.Value.InterfaceProperties.Where(f => f.PropertyId == propertyId).TryFirst();

            if (interfaceProperty.HasValue && !interfaceProperty.Value.IsActive)
                return Error.InvalidEntityState(nameof(InterfaceProperty), propertyId.ToString(), nameof(InterfaceProperty.MappingCode));

            if (interfaceProperty.HasNoValue)
                return Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), propertyId.ToString());

            // The removal is keyed on both the admin unit id and the mapping code, and true is
            // returned once the call completes.
            interfaceProperty.Value.RemoveInterfaceAdminUnit(adminUnitId, mappingCode);

            return true;
        }
    }
}
