/*
 * Handles an employee-type-added sync notification by creating a new employee type and a mapping
 * from the incoming EmployeeTypeCode to it. Handle requires an active Daltedex interface and an
 * active property mapping matching PropertyCode. It also requires that no employee type mapping
 * for the code exists on that property. AddEmployeeType then produces the entity, and the
 * interface, loaded again through the writable repository, records the mapping. CanHandle holds
 * the duplicate-name rules within a property, comparing lowercased stored names with the trimmed,
 * lowercased incoming value.
 */
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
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
    public static partial class EmployeeTypeAddedEvent
    {
        public sealed partial class Handler(
            IRepository<EmployeeType> employeeTypeRepo,
            IRepository<Domain.Interfaces.Interface> interfaceRepo,
            IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo,
            IReadOnlyRepository<EmployeeType> employeeTypeReadRepo,
            GetClusterPreferences getClusterPreferences) : INotificationHandler<EventEnvelope<EmployeeTypeAddedMessage>>
        {
            private IRepository<EmployeeType> _employeeTypeRepo = employeeTypeRepo;
            private IRepository<Domain.Interfaces.Interface> _interfaceRepo = interfaceRepo;
            private readonly IReadOnlyRepository<EmployeeType> _employeeTypeReadRepo = employeeTypeReadRepo;
            private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo = interfaceReadRepo;
            private GetClusterPreferences _getClusterPreferences = getClusterPreferences;

            public Task Handle(EventEnvelope<EmployeeTypeAddedMessage> request, CancellationToken cancellationToken)
            {
                var request_ = request.Event;

                //check if interfaces exist
                var activeInterface = _interfaceReadRepo
                                         .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(Domain.Interfaces.InterfaceType.Daltedex))
                                         .TryFirst();

                if (activeInterface.HasNoValue)
                    return Task.FromException(new System.Exception(Error.NotFound(nameof(Domain.Interfaces.Interface), nameof(Domain.Interfaces.Interface), Domain.Interfaces.InterfaceType.Daltedex).Message));

                // The property is found on the read-only copy of the interface; only its
                // PropertyId and its employee type mappings are used from it.
                var propertyMapping = activeInterface.Value.InterfaceProperties
                                        .Where(f => f.MappingCode == request_.PropertyCode)
                                        .TryFirst();

                // Checked before the not-found case, so a known but inactive property reports
                // InvalidEntityState rather than NotFound.
                if (propertyMapping.HasValue && propertyMapping.Value.IsActive == false)
                    return Task.FromException(new System.Exception(Error.InvalidEntityState(nameof(InterfaceProperty), request_.PropertyCode, nameof(InterfaceProperty.MappingCode)).Message));

                if (propertyMapping.HasNoValue)
                    return Task.FromException(new System.Exception(Error.NotFound(nameof(Domain.Interfaces.InterfaceProperty), nameof(Domain.Interfaces.InterfaceProperty), request_.PropertyCode).Message));

                var employeeMapping = propertyMapping.Value.InterfaceEmployeeTypes
                    .Where(f => f.MappingCode == request_.EmployeeTypeCode)
                    .TryFirst();

                // A code already mapped on this property counts as a duplicate add and is rejected
                // rather than updated.
                if (employeeMapping.HasValue)
                    return Task.FromException(new System.Exception(Error.ValueAlreadyExist(nameof(InterfaceEmployeeTypeMappings), nameof(InterfaceEmployeeTypeMappings), request_.EmployeeTypeCode).Message));

                // Only the property and the names are carried here; the external EmployeeTypeCode
                // is kept aside for the mapping step.
                EmployeeTypeInfo employeeTypeInfo = new()
                {
                    PropertyId = propertyMapping.Value.PropertyId,
                    EmployeeTypeName = request_.EmployeeTypeName,
                    EmployeeTypeNameAlternate = request_.EmployeeTypeNameAlternate
                };

                //sync message will not have State information at the mapping or notion side, we have to handle its creation
                //as a case of add
                var typeResult = AddEmployeeType(employeeTypeInfo);

                // If creation fails the interface is not touched, so no mapping is added for a
                // type that was not created.
                if (typeResult.IsFailure)
                    return Task.FromException(new System.Exception(typeResult.Error.Message));

                // The interface is looked up again through the writable repository so
                // AddInterfaceEmployeeType changes an interface loaded for update. Value is read
                // directly, since the same specification matched on the read-only repository
                // above.
                var getInterface = _interfaceRepo
                                        .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(Domain.Interfaces.InterfaceType.Daltedex))
                                        .TryFirst();
                // Links the new EmployeeTypeId to the external code under the same PropertyId.
                var mappingResult = getInterface.Value.AddInterfaceEmployeeType(employeeTypeInfo.PropertyId, typeResult.Value.EmployeeTypeId, request_.EmployeeTypeCode);

                if (mappingResult.IsFailure)
                    return Task.FromException(new System.Exception(mappingResult.Error.Message));

                return Task.FromResult(true);
            }

            /// <summary>
            /// Returns ValueAlreadyExist when another type of the same property already uses the
            /// name. When isUseAlternateNames is true, it also requires the alternate name and
            /// checks it. Example: stored "Full Time" and incoming " full time " both compare as
            /// "full time", so the add is refused.
            /// </summary>
            private Result<bool, Error> CanHandle(EmployeeTypeInfo typeInfo, bool isUseAlternateNames)
            {
                //Type Name not Duplicated
                var nameAlreadyExist = _employeeTypeReadRepo.Find(new EmployeeTypesPKSpecification(typeInfo.PropertyId))
                    .Any(n => n.EmployeeTypeName.ToLower() == typeInfo.EmployeeTypeName.Trim().ToLower());
                if (nameAlreadyExist)
                    return Error.ValueAlreadyExist(nameof(typeInfo.EmployeeTypeName), nameof(typeInfo.EmployeeTypeName), typeInfo.EmployeeTypeName);
                else
                {
                    // Alternate names are checked only when the caller says they are in use;
                    // otherwise EmployeeTypeNameAlternate may be empty.
                    if (isUseAlternateNames)
                    {
                        if (string.IsNullOrWhiteSpace(typeInfo.EmployeeTypeNameAlternate))
                            return Error.ValueRequired(nameof(EmployeeType.EmployeeTypeNameAlternate), nameof(EmployeeType.EmployeeTypeNameAlternate));

                        // Stored types with a null alternate name are skipped, so they never count
                        // as a match.
                        nameAlreadyExist = _employeeTypeReadRepo.Find(new EmployeeTypesPKSpecification(typeInfo.PropertyId))
                            .Any(n => n.EmployeeTypeNameAlternate != null && n.EmployeeTypeNameAlternate.ToLower() == typeInfo.EmployeeTypeNameAlternate.Trim().ToLower());

                        if (nameAlreadyExist)
                            return Error.ValueAlreadyExist(nameof(EmployeeType.EmployeeTypeNameAlternate), nameof(EmployeeType.EmployeeTypeNameAlternate), typeInfo.EmployeeTypeNameAlternate);
                    }

                    // Reached only when neither name collides.
                    return true;
                }
            }
        }
    }
}
