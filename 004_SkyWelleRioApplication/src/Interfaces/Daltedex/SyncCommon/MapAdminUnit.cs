/*
 * Adds the mapping through a fixed chain of lookups. Handle forwards to Map and turns its outcome
 * into true or the error. Map picks the Daltedex interface, finds that interface's entry for the
 * property, rejects an inactive entry and then calls AddInterfaceAdminUnit on it.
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
    /// Links an admin unit to a mapping code on the active Daltedex interface for the given property.
    /// </summary>
    public class MapAdminUnit
    {
        private IRepository<Interface> _interfaceRepo;
        public MapAdminUnit(
            IRepository<Interface> interfaceRepo)
        {
            _interfaceRepo = interfaceRepo;
        }
        public Result<bool, Error> Handle(Id propertyId, Id adminUnitId, string mappingCode)
        {
            var adminUnitResult = Map(propertyId, adminUnitId, mappingCode);
            if (!adminUnitResult.IsSuccess)
                return adminUnitResult.Error;

            return true;
        }

        /// <summary>
        /// The checks run in order. A missing interface gives NotFound. An entry that exists but is
        /// inactive gives InvalidEntityState. A missing entry gives NotFound.
        /// </summary>
        private Result<bool, Error> Map(Id propertyId, Id adminUnitId, string mappingCode)
        {
            // Only the first active interface of type Daltedex is used.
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


            // The entry's own add operation decides whether the unit and code pair can be added,
            // and any failure it reports is returned as is.
            var interfaceMap = interfaceProperty.Value.AddInterfaceAdminUnit(adminUnitId, mappingCode);
            if (interfaceMap.IsFailure)
                return interfaceMap.Error;


            return true;
        }
    }
}
