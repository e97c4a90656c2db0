/*
 * Applies an employee-type rename sent from Daltedex. The handler maps the message's property code
 * and employee type code, through the first active Daltedex interface, to an internal property id
 * and employee type id. UpdateEmployeeType then reads the cluster preferences, loads the type, and
 * runs CanHandle to check that the names are unique within the property. After that,
 * UpdateMainInfo changes the type's names on the entity. Each failure becomes a faulted Task whose
 * Exception carries the Error message.
 */
namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Employees;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.NetCore.Exception;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Application.Interfaces.DTO;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using CSharpFunctionalExtensions;

public static class EmployeeTypeUpdatedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<EmployeeTypeUpdatedMessage>>
    {
        private readonly IReadOnlyRepository<Interface> _interfaceReadRepo;
        private readonly IReadOnlyRepository<EmployeeType> _employeeTypeReadRepo;
        private GetClusterPreferences _getClusterPreferences;
        private IRepository<EmployeeType> _employeeTypeRepo;
        public Handler(IRepository<EmployeeType> employeeTypeRepo, IReadOnlyRepository<Interface> interfaceReadRepo,
                IReadOnlyRepository<EmployeeType> employeeTypeReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _interfaceReadRepo = interfaceReadRepo;
            _employeeTypeReadRepo = employeeTypeReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _employeeTypeRepo = employeeTypeRepo;
        }
        public Task Handle(EventEnvelope<EmployeeTypeUpdatedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;
            // Only the first active interface of the Daltedex type is used, so property and type
            // mappings must come from that single interface.
            var daltedexInterface = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            if (daltedexInterface.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", (string)InterfaceType.Daltedex).Message));

            var property = daltedexInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            // An inactive mapping is reported separately from a missing one; checking HasValue
            // first keeps the Value access from running on an empty Maybe.
            if (property.HasValue && !property.Value.IsActive)
                return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, "MappingCode").Message));
            if (property.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            // Employee type codes are looked up only among the matched property's mappings, so the
            // same code under another property is not found here.
            var employeeType = property.Value.InterfaceEmployeeTypes.Where(f => f.MappingCode == request_.EmployeeTypeCode).TryFirst();
            if (employeeType.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceEmployeeTypeMappings", "InterfaceEmployeeTypeMappings", request_.EmployeeTypeCode).Message));

            // PropertyId in the wrapper scopes both the primary-key lookup and the uniqueness
            // checks to one property.
            var typeWrapper = new EmployeeTypeInfo
            {
                PropertyId = property.Value.PropertyId,
                EmployeeTypeName = request_.EmployeeTypeName,
                EmployeeTypeNameAlternate = request_.EmployeeTypeNameAlternate
            };
            var updated = UpdateEmployeeType(employeeType.Value.EmployeeTypeId, typeWrapper);
            if (updated.IsFailure)
                return Task.FromException(new Exception(updated.Error.Message));

            return Task.FromResult(true);
        }

        /// <summary>
        /// Steps run in this order: preferences, type lookup, validation, then update. A failure at
        /// any step returns its Error before the later steps run.
        /// </summary>
        public Result<bool, Error> UpdateEmployeeType(Id typeId, EmployeeTypeInfo typeInfo)
        {
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return clusterPreferences.Error;
            // This flag decides whether CanHandle requires and checks the alternate name, and it
            // is also passed to UpdateMainInfo.
            var isUseAlternateNames = clusterPreferences.Value.UseAlternateNames;

            // The type is found by its composite key (property id and type id); if it is missing,
            // the error detail reads "propertyId - typeId".
            var type = _employeeTypeRepo.Find(new EmployeeTypesPKSpecification(typeInfo.PropertyId, typeId)).TryFirst();
            if (type.HasNoValue)
                return Error.NotFound("EmployeeType", "EmployeeType", $"{typeInfo.PropertyId} - {typeId}");

            var canHandle = CanHandle(typeId, typeInfo, isUseAlternateNames);
            if (canHandle.IsFailure) return canHandle.Error;

            // The names are passed as received, untrimmed; CanHandle trims only for comparison.
            var updated = type.Value.UpdateMainInfo(typeInfo.EmployeeTypeName, typeInfo.EmployeeTypeNameAlternate, isUseAlternateNames);
            if (updated.IsFailure) return updated.Error;

            return true;
        }
        /// <summary>
        /// Checks run against every type of the property except the one being renamed, so keeping
        /// the current name passes. Incoming names are trimmed and lower-cased, and stored names
        /// are only lower-cased. Example: another type stored as "Driver" and an incoming " driver
        /// " gives "driver" == "driver", which is a conflict.
        /// </summary>
        private Result<bool, Error> CanHandle(Id typeId, EmployeeTypeInfo typeInfo, bool isUseAlternateNames)
        {
            if (_employeeTypeReadRepo.Find(new EmployeeTypesPKSpecification(typeInfo.PropertyId))
                .Any(l => l.EmployeeTypeName.ToLower() == typeInfo.EmployeeTypeName.Trim().ToLower() && l.EmployeeTypeId != typeId))
                return Error.ValueAlreadyExist("EmployeeTypeName", "EmployeeTypeName", typeInfo.EmployeeTypeName);

            // The alternate name is validated only when the cluster uses alternate names;
            // otherwise it may be blank or duplicated.
            if (isUseAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(typeInfo.EmployeeTypeNameAlternate))
                    return Error.ValueRequired("EmployeeTypeNameAlternate", "EmployeeTypeNameAlternate");

                // Types whose stored alternate name is null are skipped, so they never count as
                // duplicates and ToLower is never called on null.
                if (_employeeTypeReadRepo.Find(new EmployeeTypesPKSpecification(typeInfo.PropertyId))
                   .Any(l => l.EmployeeTypeId != typeId && l.EmployeeTypeNameAlternate != null && l.EmployeeTypeNameAlternate.ToLower() == typeInfo.EmployeeTypeNameAlternate.Trim().ToLower()))
                    return Error.ValueAlreadyExist("EmployeeTypeNameAlternate", "EmployeeTypeNameAlternate", typeInfo.EmployeeTypeNameAlternate);
            }
            return true;
        }
    }
}
