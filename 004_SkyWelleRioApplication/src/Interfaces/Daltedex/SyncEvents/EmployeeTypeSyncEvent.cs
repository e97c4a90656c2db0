/*
 * Handles an employee type sync notification as an upsert keyed by the external EmployeeTypeCode
 * within a property. Handle accepts the message only while the active Daltedex interface has a
 * sync in progress, and resolves the property mapping from PropertyCode. It then either creates
 * the type through Add and registers its mapping, or updates the already mapped type through
 * Update. In both branches the resulting entity is marked with SetSynced after a successful write.
 * Update reads the cluster preferences to decide whether alternate names apply.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static partial class EmployeeTypeSyncEvent
    {
        public sealed partial class Handler(
            IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo,
            IRepository<EmployeeType> employeeTypeRepo,
            IRepository<Domain.Interfaces.Interface> interfaceRepo,
            GetClusterPreferences getClusterPreferences) : INotificationHandler<EventEnvelope<EmployeeTypeSyncMessage>>
        {
            private readonly IRepository<Domain.Interfaces.Interface> _interfaceRepo = interfaceRepo;
            private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo = interfaceReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences = getClusterPreferences;
            private IRepository<EmployeeType> _employeeTypeRepo = employeeTypeRepo;

            public Task Handle(EventEnvelope<EmployeeTypeSyncMessage> request, CancellationToken cancellationToken)
            {
                var request_ = request.Event;

                //check if interfaces exist
                var activeInterface = _interfaceReadRepo
                                         .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(Domain.Interfaces.InterfaceType.Daltedex))
                                         .Where(x => x.SyncStartedOn != null && x.SyncEndedOn == null)
                                         .TryFirst();

                // The interface must have SyncStartedOn set and SyncEndedOn still null. Outside
                // that window even an active interface gives the same not-found error as a missing
                // one.
                if (activeInterface.HasNoValue)
                    return Task.FromException(new System.Exception(Error.NotFound(nameof(Domain.Interfaces.Interface), nameof(Domain.Interfaces.Interface), Domain.Interfaces.InterfaceType.Daltedex).Message));

                // An unknown property code is reported as not found.
                var propertyMapping = activeInterface.Value.InterfaceProperties
                                        .Where(f => f.MappingCode == request_.PropertyCode)
                                        .TryFirst();

                // Only existence of the property mapping is checked here; its IsActive flag is not
                // consulted.
                if (propertyMapping.HasNoValue)
                    return Task.FromException(new System.Exception(Error.NotFound(nameof(Domain.Interfaces.Interface), nameof(request_.PropertyCode), $"{request_.PropertyCode}").Message));

                EmployeeTypeInfo employeeTypeInfo = new()
                {
                    PropertyId = propertyMapping.Value.PropertyId,
                    EmployeeTypeName = request_.EmployeeTypeName,
                    EmployeeTypeNameAlternate = request_.EmployeeTypeNameAlternate
                };

                // Whether this code is already mapped on the property decides between the create
                // branch and the update branch.
                var employeeTypeMapping = propertyMapping.Value.InterfaceEmployeeTypes
                    .Where(f => f.MappingCode == request_.EmployeeTypeCode)
                    .TryFirst();

                // No mapping for the code yet means the type is new here: create it, mark it
                // synced, then map it.
                if (employeeTypeMapping.HasNoValue)
                {
                    var employeeTypeResult = Add(employeeTypeInfo);
                    if (employeeTypeResult.IsFailure)
                        return Task.FromException(new System.Exception(employeeTypeResult.Error.Message));

                    // SetSynced runs before the mapping is added, so a later mapping failure still
                    // leaves the new type marked.
                    employeeTypeResult.Value.SetSynced();

                    // Reloaded through the writable repository without the sync-window filter used
                    // above, and Value is read directly.
                    var ActiveInterface = _interfaceRepo
                                        .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(Domain.Interfaces.InterfaceType.Daltedex))
                                        .TryFirst();
                    var mappingResult = ActiveInterface.Value.AddInterfaceEmployeeType(employeeTypeInfo.PropertyId, employeeTypeResult.Value.EmployeeTypeId, request_.EmployeeTypeCode);

                    if (mappingResult.IsFailure)
                        return Task.FromException(new System.Exception(mappingResult.Error.Message));

                    return Task.FromResult(true);
                }

                // An existing mapping means the mapped EmployeeTypeId, scoped by PropertyId, is
                // updated in place.
                var result = Update(employeeTypeMapping.Value.EmployeeTypeId, employeeTypeInfo);
                if (result.IsFailure)
                    return Task.FromException(new System.Exception(result.Error.Message));

                result.Value.SetSynced();

                return Task.FromResult(true);
            }

            /// <summary>
            /// Fails with the preferences error if cluster preferences cannot be read. Fails with
            /// NotFound, whose text is formatted from PropertyId and typeId as "{PropertyId} -
            /// {typeId}", when no type matches both. Otherwise it fails with any UpdateMainInfo
            /// error, and it returns the updated entity on success.
            /// </summary>
            private Result<EmployeeType, Error> Update(NetCore.Model.ValueObjects.Id typeId, EmployeeTypeInfo typeInfo)
            {
                var preferences = _getClusterPreferences.GetData();
                if (preferences.IsFailure)
                    return preferences.Error;

                // The cluster-wide UseAlternateNames flag, not the message, decides whether
                // UpdateMainInfo treats the alternate name as in use.
                var isMultiLang = preferences.Value.UseAlternateNames;

                //Not Found 
                var typeData = _employeeTypeRepo.Find(new EmployeeTypesPKSpecification(typeInfo.PropertyId, typeId)).TryFirst();
                if (typeData.HasNoValue)
                    return Error.NotFound(nameof(EmployeeType), nameof(EmployeeType), $"{typeInfo.PropertyId} - {typeId}");

                // The names are passed as received; the message's alternate name is applied
                // according to the preferences flag.
                var updateResult = typeData.Value.UpdateMainInfo(typeInfo.EmployeeTypeName, typeInfo.EmployeeTypeNameAlternate, isMultiLang);

                if (updateResult.IsFailure)
                    return updateResult.Error;

                return typeData.Value;
            }
        }
    }
}
