/*
 * Handles a Daltedex admin unit sync notification by creating or updating an administrative unit
 * from external codes. Handle resolves the active interface, the property mapping and an optional
 * parent mapping, builds an AdminUnitInfo, and reads cluster preferences for the alternate-name
 * flag. Whether AdminUnitCode already has a mapping under the property decides the branch: an
 * existing mapping goes through UpdateAdminUnit, which runs CanHandle before UpdateMainInfo, while
 * a missing one calls AddAdminUnit and then records a new mapping on the interface. After either
 * branch succeeds the unit is marked synced, and every failure returns a faulted Task with the
 * error message.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

 public static partial class AdminUnitSyncEvent
    {
        public sealed partial class Handler : INotificationHandler<EventEnvelope<SyncMessages.AdminUnitSyncMessage>>
        {
            /// <summary>
            /// Used only when a new unit is added, to store its mapping on the interface; lookups
            /// go through the read-only repository.
            /// </summary>
            private readonly IRepository<Domain.Interfaces.Interface> _interfaceRepo;
            private readonly IRepository<Domain.AdminUnits.AdminUnit> _adminUnitRepo;
            private readonly IReadOnlyRepository<Domain.Employees.Employee> _employeeReadRepo;
            private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
            /// <summary>
            /// Used by CanHandle to find the parent unit, while _adminUnitRepo loads the unit that
            /// gets changed.
            /// </summary>
            private readonly IReadOnlyRepository<Domain.AdminUnits.AdminUnit> _adminUnitReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;


            public Handler(IRepository<Domain.AdminUnits.AdminUnit> adminUnitRepo, IRepository<Domain.Interfaces.Interface> interfaceRepo, IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo, IReadOnlyRepository<Domain.Employees.Employee> employeeReadRepo
                , IReadOnlyRepository<Domain.AdminUnits.AdminUnit> adminUnitReadRepo, GetClusterPreferences getClusterPreferences)
            {
                _employeeReadRepo = employeeReadRepo;
                _interfaceReadRepo = interfaceReadRepo;
                _adminUnitRepo = adminUnitRepo;
                _interfaceRepo = interfaceRepo;
                _adminUnitReadRepo = adminUnitReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }
            /// <summary>
            /// As in the head event, only an active Daltedex interface that has started a sync and not
            /// ended it is accepted.
            /// </summary>
            public Task Handle(EventEnvelope<AdminUnitSyncMessage> request, CancellationToken cancellationToken)
            {
                var request_ = request.Event;
                var daltedexInterface = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex))
                                    .Where(x => x.SyncStartedOn != null && x.SyncEndedOn == null).TryFirst();

                if (daltedexInterface.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("Interface", nameof(Interface), InterfaceType.Daltedex).Message));

                var daltedexPropertyMapping = daltedexInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();

                if (daltedexPropertyMapping.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("Property", "Property", $"{request_.PropertyCode}").Message));

                // Null means the unit has no parent; it stays null when ParentAdminUnitCode is
                // null, empty or whitespace.
                Id? parentAdminUnitId = null;

                if (!string.IsNullOrWhiteSpace(request_.ParentAdminUnitCode))
                {
                    // The parent must already be mapped under the same property, so a parent
                    // message arriving after its child fails that child with NotFound.
                    var daltedexParentAdminUnitMapping = daltedexPropertyMapping.Value.InterfaceAdminUnits
                                        .Where(f => f.MappingCode == request_.ParentAdminUnitCode).TryFirst();

                    if (daltedexParentAdminUnitMapping.HasNoValue)
                        return Task.FromException(new Exception(Error.NotFound("AdminUnit", nameof(AdminUnit), request_.ParentAdminUnitCode).Message));

                    parentAdminUnitId = daltedexParentAdminUnitMapping.Value.AdminUnitId;
                }

                // IsActive is set to true and the tree values are copied as given; the unit head
                // fields are left unset, so the update passes null head values and CanHandle skips
                // its head check.
                var adminUnitInfo = new AdminUnitInfo
                {
                    PropertyId = daltedexPropertyMapping.Value.PropertyId,
                    AdminUnitName = request_.AdminUnitName,
                    AdminUnitNameAlternate = request_.AdminUnitNameAlternate,
                    ParentAdminUnitId = parentAdminUnitId,
                    IsActive = true,
                    NodeLevel = request_.UnitLevel,
                    LeftExtent = request_.LeftExtent,
                    RightExtent = request_.RightExtent
                };


                // Preferences are read before branching so both paths use the same flag, and a
                // failure here stops before any unit is touched.
                var clusterPreferences = _getClusterPreferences.GetData();
                if (clusterPreferences.IsFailure)
                    return Task.FromException(new Exception(clusterPreferences.Error.Message));

                var isUseAlternateNames = clusterPreferences.Value.UseAlternateNames;

                var daltedexAdminUnitMapping = daltedexPropertyMapping.Value.InterfaceAdminUnits
                                            .Where(f => f.MappingCode == request_.AdminUnitCode).TryFirst();

                Result<AdminUnit, Error> adminUnit;

                if (daltedexAdminUnitMapping.HasValue)
                {
                    adminUnit = UpdateAdminUnit(daltedexAdminUnitMapping.Value.AdminUnitId
                       , adminUnitInfo, isUseAlternateNames);
                    if (adminUnit.IsFailure)
                        return Task.FromException(new Exception(adminUnit.Error.Message));
                }
                else
                {
                    // The unit is created before the mapping because the mapping needs the new
                    // AdminUnitId.
                    adminUnit = AddAdminUnit(adminUnitInfo, isUseAlternateNames);
                    if (adminUnit.IsFailure)
                        return Task.FromException(new Exception(adminUnit.Error.Message));

                    // Loaded through the writable repository, unlike the earlier read-only lookup,
                    // because AddInterfaceAdminUnit changes this interface.
                    var daltedexSourceInterface = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();

                    var adminUnitMapping = daltedexSourceInterface.Value.AddInterfaceAdminUnit(adminUnitInfo.PropertyId, adminUnit.Value.AdminUnitId, request_.AdminUnitCode);
                    if (adminUnitMapping.IsFailure)
                        return Task.FromException(new Exception(adminUnitMapping.Error.Message));
                }
                // Reached only after the update or the add and its mapping succeeded.
                adminUnit.Value.SetSynced();

                return Task.FromResult(true);
            }

            /// <summary>
            /// Loads the unit with positions by property id and internal id, validates with
            /// CanHandle, then applies UpdateMainInfo with the alternate-name flag; the unit is
            /// returned so Handle can mark it synced.
            /// </summary>
            private Result<AdminUnit, Error> UpdateAdminUnit(Id adminUnitId
                , AdminUnitInfo adminUnitInfo, bool isUseAlternateNames)
            {

                var adminUnit = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(adminUnitInfo.PropertyId, adminUnitId)).TryFirst();

                // Validation runs before UpdateMainInfo, so a failed check leaves the unit
                // unchanged.
                var canHandleResult = CanHandle(adminUnitInfo, isUseAlternateNames);
                if (canHandleResult.IsFailure)
                    return canHandleResult.Error;

                var result = adminUnit.Value.UpdateMainInfo(adminUnitInfo.ParentAdminUnitId, adminUnitInfo.AdminUnitName
                    , adminUnitInfo.AdminUnitNameAlternate, adminUnitInfo.IsActive, adminUnitInfo.UnitHeadPropertyId
                    , adminUnitInfo.UnitHeadEmployeeNumber, isUseAlternateNames);

                if (result.IsFailure)
                    return result.Error;

                return adminUnit.Value;
            }

            /// <summary>
            /// Returns true when the named parent exists under the same property with no employee
            /// assigned to it and, if both head fields are set, the head employee exists; otherwise
            /// the first failing check's Error.
            /// </summary>
            private Result<bool, Error> CanHandle(AdminUnitInfo adminUnitInfo, bool isUseAlternateNames)
            {
                if (adminUnitInfo.ParentAdminUnitId is not null)
                {
                    // The specification gets only the property id; the parent is then picked in
                    // memory by its AdminUnitId.
                    var parentAdminUnit = _adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnitInfo.PropertyId))
                                            .Where(a => a.AdminUnitId == adminUnitInfo.ParentAdminUnitId).TryFirst();

                    if (parentAdminUnit.HasNoValue)
                        return Error.NotFound("AdminUnit", nameof(AdminUnit), $"{adminUnitInfo.PropertyId} - {adminUnitInfo.ParentAdminUnitId}");

                    // Any employee of the same property whose AdminUnitId is the parent rejects
                    // the message with InvalidEntityState naming that employee, e.g. employee (7,
                    // "E1") placed in the parent blocks every update naming that unit as parent.
                    var manager = _employeeReadRepo.GetAll()
                                          .Where(e => e.PropertyId == adminUnitInfo.PropertyId && e.AdminUnitId == adminUnitInfo.ParentAdminUnitId).TryFirst();
                    if (manager.HasValue)
                        return Error.InvalidEntityState("Employee", $"{manager.Value.PropertyId} - {manager.Value.EmployeeNumber}"
                            , "AdminUnitId");
                }

                // Both head fields must be non-null; with only one set, the head is not checked.
                if (adminUnitInfo.UnitHeadPropertyId is not null && adminUnitInfo.UnitHeadEmployeeNumber is not null)
                {
                    var unitHead = _employeeReadRepo
                                       .Find(new EmployeePKSpecification(adminUnitInfo.UnitHeadPropertyId, adminUnitInfo.UnitHeadEmployeeNumber))
                                       .TryFirst();

                    if (unitHead.HasNoValue)
                        return Error.NotFound("Employee", nameof(Employee), $"{adminUnitInfo.UnitHeadPropertyId} - {adminUnitInfo.UnitHeadEmployeeNumber}");
                }

                return true;
            }
        }
    }
