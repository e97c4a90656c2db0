/*
 * Processes a Daltedex position sync message. It looks up the message's property, admin unit and
 * position mapping codes on the Daltedex interface whose sync window is open, then creates or
 * updates the matching Position. If a position mapping exists, UpdatePosition rewrites the names
 * and reconciles admin unit links through LinkAdminUnitPositions or ClearAdminUnitPositions. Both
 * of those pass removals to DeleteAdminUnitPositions. If no mapping exists, AddPosition is called
 * and a new interface position mapping is recorded. Failures at each checked step come back as a
 * faulted task carrying the error message, and the position is marked synced only after those
 * steps succeed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Application.Interfaces.DTO;
using Error = Sky.NetCore.Exception.Error;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using System.Linq;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Dispatcher;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using System.Collections.Generic;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{

    public static partial class PositionSyncEvent
    {

        public sealed partial class Handler : INotificationHandler<EventEnvelope<PositionSyncMessage>>
        {
            /// <summary>
            /// Writable repositories serve the entities this handler changes (interface, position,
            /// admin unit), while the employee read repository serves the bound-employee query in
            /// DeleteAdminUnitPositions.
            /// </summary>
            private readonly IRepository<Interface> _interfaceRepo;
            private readonly IRepository<Position> _positionRepo;
            private readonly IRepository<AdminUnit> _adminUnitRepo;
            private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
            private readonly IReadOnlyRepository<Interface> _interfaceReadRepo;
            private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
            private readonly IReadOnlyRepository<Position> _positionReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IRepository<Interface> interfaceRepo,
                IRepository<Position> positionRepo,
                IRepository<AdminUnit> adminUnitRepo,
                IReadOnlyRepository<Interface> interfaceReadRepo,
                IReadOnlyRepository<Employee> employeeReadRepo,
                IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
                IReadOnlyRepository<Position> positionReadRepo,
                GetClusterPreferences getClusterPreferences)
            {
                _employeeReadRepo = employeeReadRepo;
                _adminUnitRepo = adminUnitRepo;
                _interfaceReadRepo = interfaceReadRepo;
                _positionRepo = positionRepo;
                _getClusterPreferences = getClusterPreferences;
                _adminUnitReadRepo = adminUnitReadRepo;
                _positionReadRepo = positionReadRepo;
                _interfaceRepo = interfaceRepo;
            }

            /// <summary>
            /// Failures are not thrown: a faulted task built with Task.FromException is returned,
            /// and a completed task is returned on success.
            /// </summary>
            public Task Handle(EventEnvelope<PositionSyncMessage> request, CancellationToken cancellationToken)
            {
                var request_ = request.Event;
                // Only a Daltedex interface whose sync has started and not yet ended is used.
                // Messages that arrive outside a sync window fail with NotFound.
                Maybe<Interface> interfaceFindResult = _interfaceReadRepo
                    .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex))
                    .Where(x => x.SyncStartedOn != null && x.SyncEndedOn == null).TryFirst();
                if (interfaceFindResult.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));

                // The message's PropertyCode is matched against each interface property's
                // MappingCode, and the first match is used. The mapped PropertyId scopes every
                // later lookup.
                Maybe<InterfaceProperty> propertyResult = interfaceFindResult.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
                if (propertyResult.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

                // A null or empty AdminUnitCodes list leaves this list empty, which on the update
                // path removes all of the position's admin unit links. If any single code has no
                // mapping, the whole message fails before anything is written. For example, with
                // codes A and B where only A is mapped, the result is NotFound for B and no
                // change.
                List<Id> adminUnitsIds = new List<Id>();
                if (request_.AdminUnitCodes != null && request_.AdminUnitCodes.Count > 0)
                {
                    foreach (string adminUnitCode in request_.AdminUnitCodes)
                    {
                        Maybe<InterfaceAdminUnitMappings> adminUnitMapping = propertyResult.Value.InterfaceAdminUnits.Where(f => f.MappingCode == adminUnitCode).TryFirst();
                        if (adminUnitMapping.HasNoValue)
                        {
                            return Task.FromException(new Exception(Error.NotFound("InterfaceAdminUnitMappings", "InterfaceAdminUnitMappings", adminUnitCode).Message));
                        }
                        adminUnitsIds.Add(adminUnitMapping.Value.AdminUnitId);
                    }
                }

                // The cluster preference UseAlternateNames is passed on to UpdateMainInfo or
                // AddPosition, so both paths treat names the same way.
                var cluster = _getClusterPreferences.GetData();
                if (cluster.IsFailure) return Task.FromException(new Exception(cluster.Error.Message));

                bool isUseAlternate = cluster.Value.UseAlternateNames;

                // IsActive is set to true here, but UpdatePosition does not read it and keeps the
                // stored position's own flag.
                var positionInfo = new PositionInfo
                {
                    PropertyId = propertyResult.Value.PropertyId,
                    PositionName = request_.PositionName,
                    PositionNameAlternate = request_.PositionNameAlternate,
                    AdminUnitIds = adminUnitsIds,
                    IsActive = true
                };
// The PositionCode lookup is limited to the mapped property, and whether a match is found decides
// between update and add.
Maybe<InterfacePositionMappings> findInterface = propertyResult.Value.InterfacePositions.Where(f => f.MappingCode == request_.PositionCode).TryFirst();

                Result<Position, Error> result;
                if (findInterface.HasValue)
                {
                    result = UpdatePosition(findInterface.Value.PositionId, positionInfo, isUseAlternate);
                    if (result.IsFailure)
                    {
                        return Task.FromException(new Exception(result.Error.Message));
                    }
                }
                else
                {
                    result = AddPosition(positionInfo, isUseAlternate);
                    if (result.IsFailure)
                    {
                        return Task.FromException(new Exception(result.Error.Message));
                    }
                    // The interface is fetched again through the writable repository instead of
                    // reusing the read-only result from the start of Handle. This lookup does not
                    // repeat the sync window filter.
                    Maybe<Interface> inter = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();

                    // The new mapping links the property, the newly created position id,
                    // PositionState.Permanent cast to Id, and the message's PositionCode. A later
                    // message with the same code will therefore take the update path.
                    Result<bool, Error> interfacePosition = inter.Value.AddInterfacePosition(positionInfo.PropertyId, result.Value.PositionId, (Id)PositionState.Permanent, request_.PositionCode);
                    if (interfacePosition.IsFailure)
                    {
                        return Task.FromException(new Exception(interfacePosition.Error.Message));
                    }

                }

                // This point is reached only when the update or add path, including the new
                // mapping, has succeeded.
                result.Value.SetSynced();

                return Task.FromResult(true);
            }


            /// <summary>
            /// Loads the position together with its grades by property and position id, and reports
            /// NotFound as "propertyId - positionId". The names are updated while the current
            /// IsActive value is passed back unchanged, and the admin unit links are then
            /// reconciled.
            /// </summary>
            private Result<Position, Error> UpdatePosition(Id positionId, PositionInfo positionInfo, bool isUseAlternateNames)
            {
                Maybe<Position> positionFindResult = _positionRepo.Find(new PositionWithGradesSpecification(positionInfo.PropertyId, positionId)).TryFirst();
                if (positionFindResult.HasNoValue) return Error.NotFound("Position", "Position", $"{positionInfo.PropertyId} - {positionId}");

                Result<bool, Error> updateResult = positionFindResult.Value.UpdateMainInfo(positionInfo.PositionName, positionInfo.PositionNameAlternate, positionFindResult.Value.IsActive, isUseAlternateNames);
                if (updateResult.IsFailure) return updateResult.Error;

                // A non-empty id list is reconciled against the existing links, while an empty one
                // clears every link the position has in this property.
                if (positionInfo.AdminUnitIds != null && positionInfo.AdminUnitIds.Count > 0) updateResult = LinkAdminUnitPositions(positionId, positionInfo);
                else updateResult = ClearAdminUnitPositions(positionInfo.PropertyId, positionId);
                
                if (updateResult.IsFailure) return updateResult.Error;

                return positionFindResult.Value;
            }

            /// <summary>
            /// Builds two sets from the property's admin units: the requested units and the units
            /// already linked to the position. Units are matched on PropertyId and AdminUnitId. For
            /// example, requested {1,2} and linked {2,3} gives AddPosition on unit 1, removal from
            /// unit 3, and no change to unit 2.
            /// </summary>
            private Result<bool, Error> LinkAdminUnitPositions(Id positionId, PositionInfo positionInfo)
            {
                var reqPositionAdminUnits = _adminUnitRepo
                    .Find(new AdminUnitWithPositionsSpecification(positionInfo.PropertyId))
                        .Where(f => positionInfo.AdminUnitIds.Contains(f.AdminUnitId))
                        .ToList();
                var existingPositionAdminUnits = _adminUnitRepo
                    .Find(new AdminUnitWithPositionsSpecification(positionInfo.PropertyId))
                    .Where(f => f.AdminUnitPositions.Any(w => w.PositionId == positionId))
                    .ToList();

                var unitsToLink = reqPositionAdminUnits
                    .Where(p1 => !existingPositionAdminUnits.Any(p2 => p2.PropertyId == p1.PropertyId && p2.AdminUnitId == p1.AdminUnitId))
                    .ToList();

                foreach (var unit in unitsToLink) unit.AddPosition(positionId);

                var unitsToDelete = existingPositionAdminUnits
                    .Where(p => !reqPositionAdminUnits.Any(p2 => p2.PropertyId == p.PropertyId && p2.AdminUnitId == p.AdminUnitId))
                    .ToList();
                if (unitsToDelete.Any()) DeleteAdminUnitPositions(positionInfo.PropertyId, unitsToDelete, positionId);

                return true;
            }


            /// <summary>
            /// Finds every admin unit of the property that currently holds the position and passes
            /// those units to DeleteAdminUnitPositions.
            /// </summary>
            private Result<bool, Error> ClearAdminUnitPositions(Id propertyId, Id positionId)
            {
                var unitsToClear = _adminUnitRepo
                    .Find(new AdminUnitWithPositionsSpecification(propertyId))
                    .Where(f => f.AdminUnitPositions.Any(w => w.PositionId == positionId))
                    .ToList();
                if (unitsToClear.Any()) DeleteAdminUnitPositions(propertyId, unitsToClear, positionId);

                return true;
            }

            /// <summary>
            /// Runs a single employee query covering the property, the position and all affected
            /// units, instead of one query per unit.
            /// </summary>
            private Result<bool, Error> DeleteAdminUnitPositions(Id propertyId, List<AdminUnit> unitsToDelete, Id positionId)
            {
                var ids = unitsToDelete.Select(d => d.AdminUnitId).ToList();
                var employeesBound = (
                                from x in _employeeReadRepo.GetAll()
                                where x.PropertyId == propertyId && x.PositionId == positionId && ids.Contains(x.AdminUnitId)
                                select x).ToList();
                foreach (var unit in unitsToDelete)
                {
                    // A unit that still has an employee with this position is deactivated rather
                    // than deleted. For example, with units 3 and 4 where only unit 3 has such an
                    // employee, unit 3 gets DeactivatePosition and unit 4 gets DeletePosition.
                    if (employeesBound.Where(e => e.AdminUnitId == unit.AdminUnitId).TryFirst().HasValue) unit.DeactivatePosition(positionId);
                    else unit.DeletePosition(positionId);
                }
                return true;
            }
        }

    }


}
