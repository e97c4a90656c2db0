/*
 * Handles a Daltedex grade sync message by creating or updating a grade and bringing its position
 * links in line with the message. Handle first checks that a Daltedex sync run is open. It then
 * resolves the message's property, position and grade codes through the interface's mapping tables
 * and reads the alternate-name preference. A grade that is already mapped goes through
 * UpdateGrade, which rewrites its names and then links or clears positions. An unmapped grade is
 * created by AddGrade and gets a new grade mapping on the interface, and each failure in Handle is
 * returned as a faulted task carrying the error message.
 */
using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static partial class GradeSyncEvent
    {
        public sealed partial class Handler: INotificationHandler<EventEnvelope<GradeSyncMessage>>
        {
            /// <summary>
            /// Read-only repositories serve the lookups, while the writable ones hold the
            /// interface, grade and position entities whose state this handler changes.
            /// </summary>
            private readonly IReadOnlyRepository<Domain.Employees.Employee> _employeeReadRepo;
            private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
            private readonly IRepository<Domain.Interfaces.Interface> _interfaceRepo;
            private readonly IRepository<Domain.Grades.Grade> _gradeRepo;
            private readonly IRepository<Domain.Positions.Position> _positionRepo;
            private readonly IReadOnlyRepository<Domain.AdminUnits.AdminUnit> _adminUnitReadRepo;
            private readonly IReadOnlyRepository<Domain.Positions.Position> _positionReadRepo;
            /// <summary>
            /// Supplies the UseAlternateNames flag that is passed to both AddGrade and UpdateGrade.
            /// </summary>
            private readonly GetClusterPreferences _getClusterPreferences;
            
            public Handler(IRepository<Domain.Interfaces.Interface> interfaceRepo, 
                IRepository<Domain.Grades.Grade> gradeRepo, 
                IRepository<Domain.Positions.Position> positionRepo,
                IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo,
                IReadOnlyRepository<Domain.Employees.Employee> employeeReadRepo,
                IReadOnlyRepository<Domain.AdminUnits.AdminUnit> adminUnitReadRepo,
                IReadOnlyRepository<Domain.Positions.Position> positionReadRepo,
                GetClusterPreferences getClusterPreferences)
            {
                this._employeeReadRepo = employeeReadRepo;
                this._positionRepo = positionRepo;
                this._interfaceReadRepo = interfaceReadRepo;
                this._gradeRepo = gradeRepo;
                this._getClusterPreferences = getClusterPreferences;
                this._adminUnitReadRepo = adminUnitReadRepo;
                this._positionReadRepo = positionReadRepo;
                this._interfaceRepo = interfaceRepo;
            }
            
            public Task Handle(EventEnvelope<GradeSyncMessage> request, 
                CancellationToken cancellationToken)
            {
                var request_ = request.Event;
                // Only a Daltedex interface whose sync has started and not yet ended is accepted.
                // Messages that arrive outside a sync run fail with NotFound.
                var interfaceMaybe = _interfaceReadRepo
                    .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex))
                    .Where(x=>x.SyncStartedOn != null && x.SyncEndedOn == null)
                    .TryFirst();
                if (interfaceMaybe.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));
                
                // PropertyCode is matched against each interface property's MappingCode, and the
                // matched property supplies the PropertyId plus the position and grade mapping
                // tables used below.
                var statusPropMaybe = interfaceMaybe.Value.InterfaceProperties
                    .Where(f => f.MappingCode == request_.PropertyCode)
                    .TryFirst();
                if (statusPropMaybe.HasNoValue)
                    return Task.FromException(new Exception(
                        Error.NotFound("InterfaceProperties", "InterfaceProperties", 
                            request_.PropertyCode).Message));

                // Each position code needs a mapping under this property, and a single unknown
                // code fails the whole message before any grade is touched. A null or empty list
                // leaves positionIds empty, which later makes UpdateGrade clear all of the grade's
                // position links.
                List<Id> positionIds = new List<Id>();
                if (request_.PositionCodes != null && request_.PositionCodes.Count > 0) {
                    foreach (var positionCode in request_.PositionCodes)
                    {
                        Maybe<InterfacePositionMappings> positionMaybe = statusPropMaybe.Value.InterfacePositions
                            .Where(f => f.MappingCode == positionCode)
                            .TryFirst();
                        
                        if (positionMaybe.HasNoValue)
                            return Task.FromException(new Exception(
                                Error.NotFound("InterfacePositionMappings", "InterfacePositionMappings", 
                                    positionCode).Message));

                        positionIds.Add(positionMaybe.Value.PositionId);
                    }
                }
                
                // A failure to read the cluster preferences also aborts before anything is
                // changed.
                var getClusterPreferencesResult = _getClusterPreferences.GetData();
                if (getClusterPreferencesResult.IsFailure)
                    return Task.FromException(new Exception(getClusterPreferencesResult.Error.Message));
                bool isUseAlternateNames = getClusterPreferencesResult.Value.UseAlternateNames;

                var gradeInfo = new GradeInfo()
                {
                    PropertyId = statusPropMaybe.Value.PropertyId,
                    GradeName = request_.GradeName,
                    GradeNameAlternate = request_.GradeNameAlternate,
                    PositionIds = positionIds
                };

                // GradeCode decides the branch: an existing grade mapping under this property
                // means update, and no mapping means create.
                var existingGradeMaybe = statusPropMaybe.Value.InterfaceGrades
                        .Where(f => f.MappingCode == request_.GradeCode)
                        .TryFirst();
                Result<Domain.Grades.Grade, Error> gradeResult;
                
                if (existingGradeMaybe.HasValue)
                {
                    gradeResult = UpdateGrade(existingGradeMaybe.Value.GradeId, gradeInfo, isUseAlternateNames);
                    if (gradeResult.IsFailure) return Task.FromException(new Exception(gradeResult.Error.Message));
                }
                else
                {
                    // The grade must be created first, because the mapping added below stores the
                    // new grade's GradeId.
                    gradeResult = AddGrade(gradeInfo, isUseAlternateNames);
                    if (gradeResult.IsFailure) return Task.FromException(new Exception(gradeResult.Error.Message));

                    // The new mapping is added on the interface loaded through the writable
                    // repository rather than the read-only instance found above, and this lookup
                    // does not filter on the sync run dates.
                    Maybe<Domain.Interfaces.Interface> interfaceMaybe_ =
                        _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
                    Result<bool, Error> ifcResult = interfaceMaybe_.Value
                        .AddInterfaceGrade(gradeInfo.PropertyId, gradeResult.Value.GradeId, request_.GradeCode);
                    if (ifcResult.IsFailure) return Task.FromException(new Exception(ifcResult.Error.Message));
                }
                
                // This line is reached only when every earlier step succeeded, so the grade is
                // marked synced on both the update and the create path.
                gradeResult.Value.SetSynced();
                return Task.FromResult(true);
            }
            
            
            /// <summary>
            /// Loads the grade by property and grade id, updates its names using the alternate-name
            /// flag, then syncs its position links. A missing grade yields NotFound, and a failed
            /// name update returns before positions are touched.
            /// </summary>
            private Result<Domain.Grades.Grade, Error> UpdateGrade(Id gradeId, GradeInfo gradeInfo, bool isUseAlternateNames)
            {
                Maybe<Domain.Grades.Grade> gradeMaybe = _gradeRepo.Find(new GradePKSpecification(gradeInfo.PropertyId, gradeId)).TryFirst();

                if (gradeMaybe.HasNoValue)
                    return Error.NotFound("Grade", "Grade", $"{gradeInfo.PropertyId} - {gradeId}");

                var updateMainResult = gradeMaybe.Value.UpdateMainInfo(gradeInfo.GradeName, gradeInfo.GradeNameAlternate, isUseAlternateNames);
                if (updateMainResult.IsFailure)
                    return updateMainResult.Error;

                // A non-empty position list replaces the grade's links with exactly that set,
                // while an empty list removes them all.
                if (gradeInfo.PositionIds != null && gradeInfo.PositionIds.Count > 0)
                    updateMainResult = LinkPositionGrades(gradeId, gradeInfo);
                else
                    updateMainResult = ClearPositionGrades(gradeInfo.PropertyId,  gradeId);
                
                if (updateMainResult.IsFailure)
                    return updateMainResult.Error;
                
                return gradeMaybe.Value;
            }

            /// <summary>
            /// Computes a set difference between the requested positions and those already linked
            /// to the grade within this property. Example: requested A and B, already linked B and
            /// C, so A gets AddGrade, C goes to DeletePositionGrades and B is left alone. Requested
            /// ids that match no position of this property are skipped without an error.
            /// </summary>
            private Result<bool, Error> LinkPositionGrades(Id  gradeId, GradeInfo gradeInfo)
            {
                var reqGradePositions = _positionRepo.Find(new PositionWithGradesSpecification(gradeInfo.PropertyId)).Where(f => gradeInfo.PositionIds.Contains(f.PositionId)).ToList();
                var existingGradePositions = _positionRepo.Find(new PositionWithGradesSpecification(gradeInfo.PropertyId))
                    .Where(f => f.PositionGrades.Any(w => w.GradeId == gradeId)).ToList();
                var toAdd = reqGradePositions.Where(p1 => !existingGradePositions.Any(p2 => 
                    p2.PropertyId == p1.PropertyId && 
                    p2.PositionId == p1.PositionId)).ToList();

                foreach (var f in toAdd) f.AddGrade(gradeId);
                var toDelete = existingGradePositions.Where(p => !reqGradePositions.Any(p2 => 
                    p2.PropertyId == p.PropertyId && 
                    p2.PositionId == p.PositionId)).ToList();

                if (toDelete.Any())
                    DeletePositionGrades(gradeInfo.PropertyId,  toDelete, gradeId);
                
                // Returns success in all cases, so the failure check in UpdateGrade never triggers
                // on this path.
                Result<bool, Error> result = true;
                return result;
            }

            /// <summary>
            /// Used when the message lists no positions: every position of the property that is
            /// linked to the grade is handed to DeletePositionGrades.
            /// </summary>
            private Result<bool, Error> ClearPositionGrades(Id propertyId, Id gradeId)
            {
                var toDelete = _positionRepo.Find(new PositionWithGradesSpecification(propertyId)).Where(f => 
                    f.PositionGrades.Any(w => w.GradeId == gradeId)).ToList();

                if (toDelete.Any())
                    DeletePositionGrades(propertyId, toDelete, gradeId);

                return true;
            }

            /// <summary>
            /// Positions still held by an employee with this grade keep the link in a deactivated
            /// state, while the others lose it outright. Example: positions P1 and P2, with one
            /// employee in the property holding this grade at P1, so P1 gets DeactivateGrade and P2
            /// gets DeleteGrade.
            /// </summary>
            private Result<bool, Error> DeletePositionGrades(Id propertyId, List<Position> positionsToDelete, Id gradeId) {
                List<Id> ids = positionsToDelete.Select(d => d.PositionId).ToList();
                // Employees are narrowed to this property, this grade and the positions being
                // unlinked, so the per-position check below only scans that short list.
                List<Domain.Employees.Employee> employeesWithGrade = _employeeReadRepo.GetAll()
                    .Where(x => x.PropertyId == propertyId 
                                && x.GradeId == gradeId
                                && ids.Contains(x.PositionId)).ToList();
                foreach (var position in positionsToDelete)
                {
                    if (employeesWithGrade.Where(e => e.PositionId == position.PositionId).TryFirst().HasValue)
                        position.DeactivateGrade(gradeId);
                    else
                        position.DeleteGrade(gradeId);
                }

                return true;
            }
        }
    }
}
