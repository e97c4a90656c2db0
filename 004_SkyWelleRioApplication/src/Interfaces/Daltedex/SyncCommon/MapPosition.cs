/*
 * Links a position, with an optional state id and mapping code, to one property of the active
 * Daltedex interface. Handle only wraps Map and passes its error through unchanged. Map picks the
 * property entry of the first active Daltedex interface and rejects it when it is missing or
 * inactive. It then leaves AddInterfacePosition to record the link and report its own failure.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    /// <summary>
    /// Records the link between a local position and the Daltedex interface for one property.
    /// </summary>
    public class MapPosition
    {
        private readonly IRepository<Domain.Interfaces.Interface> _interfaceRepo;

        public MapPosition(IRepository<Domain.Interfaces.Interface> interfaceRepo)
        {
            _interfaceRepo = interfaceRepo;
        }

        /// <summary>
        /// Returns true on success, or the not-found, invalid-state or add error produced by Map.
        /// </summary>
        public Result<bool, Error> Handle(Id propertyId, Id positionId,
            Id? positionStateId, string? mappingCode)
        {
            var map = Map(propertyId, positionId, positionStateId, mappingCode);
            if (!map.IsSuccess)
                return map.Error;
            return true;
        }

        private Result<bool, Error> Map(Id propertyId, Id positionId,
            Id? positionStateId, string? mappingCode)
        {
            // Only the first active Daltedex interface is used; with none, mapping fails as not
            // found.
            var activeInterface = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex))
                .TryFirst();
            if (activeInterface.HasNoValue)
                return Error.NotFound(nameof(Domain.Interfaces.Interface),
                    nameof(Domain.Interfaces.Interface), InterfaceType.Daltedex);

            // The property entry comes from the interface's loaded properties, which the
            // specification includes. It is not fetched through a separate query.
            var interfaceProperty = activeInterface.Value.InterfaceProperties
                .Where(f => f.PropertyId == propertyId)
                .TryFirst();
            // An entry that exists but is inactive counts as an invalid state rather than as not
            // found.
            if (interfaceProperty.HasValue && !interfaceProperty.Value.IsActive)
                return Error.InvalidEntityState(nameof(InterfaceProperty), propertyId.ToString(),
                    nameof(interfaceProperty.Value.MappingCode));
            if (interfaceProperty.HasNoValue)
                return Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), propertyId.ToString());

            // Nothing is saved here; the new link lives on the tracked interface property.
            var map = interfaceProperty.Value.AddInterfacePosition(positionId, positionStateId, mappingCode);
            if (map.IsFailure)
                return map.Error;

            return true;
        }
    }
}
