/*
 * Models an interface inside a cluster as an aggregate that owns a private list of property
 * entries, and funnels every mapping change through that aggregate. Callers build an instance
 * through Factory.Create, which validates the inputs and then calls the unvalidated constructor.
 * Property entries are added or removed here by the pair of property id and mapping code. Admin
 * unit, employee type, grade and position mappings are handed on to the matching property entry,
 * and its failure is passed back unchanged. StartSync and EndSync stamp the sync window with local
 * time.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Sky.WelleRio.Domain.Interfaces
{
    public class Interface : AggregateRoot
    {
        public Id InterfaceId { get; set; } = null!;

        [MaxLength(50)]
        public string InterfaceName { get; private set; } = null!;

        public bool IsActive { get; private set; } = true;

        public Id InterfaceTypeId { get; private set; } = null!;

        /// <summary>
        /// The only store of property entries, changed here only by AddInterfaceProperty and
        /// RemoveInterfaceProperty.
        /// </summary>
        private readonly List<InterfaceProperty> _interfaceProperties = new();

        /// <summary>
        /// Does no checks of its own, so null ids or a blank name are only rejected when creation
        /// goes through Factory.Create.
        /// </summary>
        public Interface(Id clusterId, Id interfaceId, string interfaceName, Id interfaceTypeId)
        {
            ClusterId = clusterId;
            InterfaceId = interfaceId;
            InterfaceName = interfaceName;
            InterfaceTypeId = interfaceTypeId;
            IsActive = true;
        }

        public Id ClusterId { get; private set; }

        [MaxLength(50)]
        public string? InterfaceNameAlternate { get; private set; }

        public string? InterfaceConfiguration { get; private set; }

        [MaxLength(200)]
        public string? AccessToken { get; private set; }

        public DateTime? SyncStartedOn { get; private set; }

        public DateTime? SyncEndedOn { get; private set; }

        /// <summary>
        /// ToList builds a new list on each read, so adding to or removing from the returned list
        /// leaves the aggregate unchanged; the entries are the same objects, so calls on them do
        /// reach the aggregate's state.
        /// </summary>
        public virtual IReadOnlyList<InterfaceProperty> InterfaceProperties => _interfaceProperties.ToList();



        /// <summary>
        /// A duplicate needs both the property id and the mapping code to match, so the same
        /// property can be added again under a different mapping code; a duplicate returns a
        /// ValueAlreadyExist error and nothing is added.
        /// </summary>
        public Result<bool, Error> AddInterfaceProperty(Id propertyId, string mappingCode)
        {
            var property = _interfaceProperties.Where(x => x.PropertyId == propertyId && x.MappingCode == mappingCode).TryFirst();
            if (property.HasValue)
            {
                return Error.ValueAlreadyExist(nameof(InterfaceProperty), $"{InterfaceId} - {propertyId} - {mappingCode}");
            }
            _interfaceProperties.Add(new InterfaceProperty(InterfaceId, propertyId, mappingCode));
            return true;
        }

        /// <summary>
        /// Matches on the same pair as AddInterfaceProperty and removes only the first match; when
        /// nothing matches it returns NotFound and leaves the list unchanged.
        /// </summary>
        public Result<bool, Error> RemoveInterfaceProperty(Id propertyId, string mappingCode)
        {
            var property = _interfaceProperties.Where(x => x.PropertyId == propertyId && x.MappingCode == mappingCode).TryFirst();
            if (property.HasNoValue)
            {
                return Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), $"{InterfaceId} - {propertyId} - {mappingCode}");
            }
            _interfaceProperties.Remove(property.Value);
            return true;
        }

        /// <summary>
        /// Clearing SyncEndedOn marks a sync as running, with a start time but no end time, until
        /// EndSync is called.
        /// </summary>
        public void StartSync()
        {
            SyncStartedOn = DateTime.Now;
            SyncEndedOn = null;
        }
        /// <summary>
        /// Sets only the end time, so calling it without StartSync leaves SyncStartedOn as it was,
        /// possibly null.
        /// </summary>
        public void EndSync()
        {
            SyncEndedOn = DateTime.Now;
        }

        /// <summary>
        /// The admin unit, employee type, grade and position methods below all follow this pattern:
        /// find the property entry, delegate the change, and turn the entry's failure into this
        /// method's result.
        /// </summary>
        public Result<bool, Error> AddInterfaceAdminUnit(Id propertyId, Id adminUnitId, string mappingCode)
        {

            // The lookup uses only the property id, so when one property was added under two
            // mapping codes, the entry added first gets the change.
            var interfaceProperty = InterfaceProperties.Where(x => x.PropertyId == propertyId).TryFirst();
            if (interfaceProperty.HasNoValue)
                return Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), propertyId);

            // Any duplicate or not-found checks for the mapping happen inside the property entry,
            // and its error is returned as it is.
            var addAdminUnitRes = interfaceProperty.Value.AddInterfaceAdminUnit(adminUnitId, mappingCode);
            if (addAdminUnitRes.IsFailure)
                return addAdminUnitRes.Error;

            return true;
        }

        public Result<bool, Error> RemoveInterfaceAdminUnit(Id propertyId, Id adminUnitId, string mappingCode)
        {

            var interfaceProperty = InterfaceProperties.Where(x => x.PropertyId == propertyId).TryFirst();
            if (interfaceProperty.HasNoValue)
                return Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), propertyId);

            var removeAdminUnitRes = interfaceProperty.Value.RemoveInterfaceAdminUnit(adminUnitId, mappingCode);
            if (removeAdminUnitRes.IsFailure)
                return removeAdminUnitRes.Error;

            return true;
        }


        /// <summary>
        /// Follows the same lookup-and-delegate pattern as AddInterfaceAdminUnit, for employee
        /// types.
        /// </summary>
        public Result<bool, Error> AddInterfaceEmployeeType(Id propertyId, Id employeeTypeId, string mappingCode)
        {

            var interfaceProperty = InterfaceProperties.Where(x => x.PropertyId == propertyId).TryFirst();
            if (interfaceProperty.HasNoValue)
                return Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), propertyId);

            var addEmployeeTypeRes = interfaceProperty.Value.AddEmployeeType(employeeTypeId, mappingCode);
            if (addEmployeeTypeRes.IsFailure)
                return addEmployeeTypeRes.Error;

            return true;
        }
        public Result<bool, Error> RemoveInterfaceEmployeeType(Id propertyId, Id employeeTypeId, string mappingCode)
        {

            var interfaceProperty = InterfaceProperties.Where(x => x.PropertyId == propertyId).TryFirst();
            if (interfaceProperty.HasNoValue)
                return Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), propertyId);

            var removeEmployeeTypeRes = interfaceProperty.Value.RemoveInterfaceEmployeeType(employeeTypeId, mappingCode);
            if (removeEmployeeTypeRes.IsFailure)
                return removeEmployeeTypeRes.Error;

            return true;
        }

        /// <summary>
        /// Follows the same lookup-and-delegate pattern, for grades.
        /// </summary>
        public Result<bool, Error> AddInterfaceGrade(Id propertyId, Id gradeId, string mappingCode)
        {

            var interfaceProperty = InterfaceProperties.Where(x => x.PropertyId == propertyId).TryFirst();
            if (interfaceProperty.HasNoValue)
                return Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), propertyId);

            var addGradeMappingRes = interfaceProperty.Value.AddInterfaceGrade(gradeId, mappingCode);
            if (addGradeMappingRes.IsFailure)
                return addGradeMappingRes.Error;

            return true;
        }
        public Result<bool, Error> RemoveInterfaceGrade(Id propertyId, Id adminUnitId, string mappingCode)
        {

            var interfaceProperty = InterfaceProperties.Where(x => x.PropertyId == propertyId).TryFirst();
            if (interfaceProperty.HasNoValue)
                return Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), propertyId);

            var removeGradeMappingRes = interfaceProperty.Value.RemoveInterfaceGrade(adminUnitId, mappingCode);
            if (removeGradeMappingRes.IsFailure)
                return removeGradeMappingRes.Error;

            return true;
        }

        /// <summary>
        /// Positions also carry a position state id, which is passed through together with the
        /// mapping code.
        /// </summary>
        public Result<bool, Error> AddInterfacePosition(Id propertyId, Id positionId, Id positionStateId, string mappingCode)
        {

            var interfaceProperty = InterfaceProperties.Where(x => x.PropertyId == propertyId).TryFirst();
            if (interfaceProperty.HasNoValue)
                return Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), propertyId);

            var addPositionMappingRes = interfaceProperty.Value.AddInterfacePosition(positionId, positionStateId, mappingCode);
            if (addPositionMappingRes.IsFailure)
                return addPositionMappingRes.Error;

            return true;
        }
        public Result<bool, Error> RemoveInterfacePosition(Id propertyId, Id positionId,Id positionStateId, string mappingCode)
        {

            var interfaceProperty = InterfaceProperties.Where(x => x.PropertyId == propertyId).TryFirst();
            if (interfaceProperty.HasNoValue)
                return Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), propertyId);

            var removePositionMappingRes = interfaceProperty.Value.RemoveInterfacePosition(positionId, positionStateId, mappingCode);
            if (removePositionMappingRes.IsFailure)
                return removePositionMappingRes.Error;

            return true;
        }

        public static class Factory
        {

            /// <summary>
            /// Runs the checks in a fixed order and returns the first failure: cluster id,
            /// interface id, name, alternate name and then type id; for example, a null cluster id
            /// together with a blank name reports only ClusterId.
            /// </summary>
            public static Result<Interface, Error> Create(Id clusterId, Id interfaceId, string interfaceName, Id interfaceTypeId, string interfaceNameAlternate, bool useAlternateNames)
            {
                if (clusterId == null)
                    return Error.ValueRequired(nameof(ClusterId));
                if (interfaceId == null)
                    return Error.ValueRequired(nameof(InterfaceId));
                if (string.IsNullOrWhiteSpace(interfaceName))
                    return Error.ValueRequired(nameof(InterfaceName));
                // The alternate name is required only when useAlternateNames is true; when it is
                // false, a blank alternate name passes.
                if (useAlternateNames && string.IsNullOrWhiteSpace(interfaceNameAlternate))
                    return Error.ValueRequired(nameof(InterfaceNameAlternate));

                if (interfaceTypeId == null)
                    return Error.ValueRequired(nameof(InterfaceTypeId));

                var interfaceVal = new Interface(clusterId, interfaceId, interfaceName, interfaceTypeId);
                // The alternate name is trimmed but the main name is not; for example,
                // useAlternateNames true with "  North " stores "North", while useAlternateNames
                // false stores null whatever is passed.
                interfaceVal.InterfaceNameAlternate = useAlternateNames && !string.IsNullOrWhiteSpace(interfaceNameAlternate) ? interfaceNameAlternate.Trim() : null;
                return interfaceVal;
            }

        }


    }

}
