/*
 * Removes a grade's mapping code from one property of the active Daltedex interface. Handle calls
 * Unmap and turns its result into true or an Error. Unmap loads the interface with its properties,
 * finds the property by id, and asks that property to remove the grade mapping. It reports a
 * missing interface, an inactive property, a missing property, or a failed removal.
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
    /// Removes one grade mapping from a property linked to the active Daltedex interface; every
    /// failure comes back as an Error rather than an exception.
    /// </summary>
    public class UnmapGrade
    {
        private IRepository<Domain.Interfaces.Interface> _interfaceRepo;

        public UnmapGrade(IRepository<Domain.Interfaces.Interface> interfaceRepo)
        {
            _interfaceRepo = interfaceRepo;
        }

        /// <summary>
        /// The success value is always true, so callers only need to check for failure.
        /// </summary>
        public Result<bool, Error> Handle(Id propertyId, Id gradeId, string mappingCode)
        {
            var result = Unmap(propertyId, gradeId, mappingCode);

            if (result.IsFailure) return result.Error;

            return true;

        }

        private Result<bool, Error> Unmap(Id propertyId, Id gradeId, string mappingCode)
        {
            // Only the first active Daltedex interface is used, even if several match.
            var interfaceMaybe = _interfaceRepo
                .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex))
                .TryFirst();

            if (interfaceMaybe.HasNoValue)
                return Error.NotFound(nameof(Interface), "Interface", InterfaceType.Daltedex);

            // If several properties share this id, only the first match is used.
            var propertyMaybe = interfaceMaybe.Value.InterfaceProperties
                .Where(f => f.PropertyId == propertyId)
                .TryFirst();

            // The property pattern checks HasValue first, so Value is never read from an empty
            // Maybe. An inactive property returns InvalidEntityState instead of NotFound.
            if (propertyMaybe is { HasValue: true, Value.IsActive: false })
                return Error.InvalidEntityState(nameof(InterfaceProperty), propertyId.ToString(), nameof(InterfaceProperty.MappingCode));

            if (propertyMaybe.HasNoValue)
                return Error.NotFound(nameof(InterfaceProperty), "InterfaceProperty", propertyId.ToString());

            // Any failure from the property's removal is passed back unchanged.
            var result = propertyMaybe.Value.RemoveInterfaceGrade(gradeId, mappingCode);

            if (result.IsFailure) return result.Error;

            return true;
        }

    }
}
