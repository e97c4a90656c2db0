/*
 * Handles a MediatR notification that carries a position update from the Daltedex interface, and
 * applies it to a stored Position, its grade links and its admin-unit links. The envelope Handle
 * turns the external property, position, grade and admin-unit codes into internal ids through the
 * mapping tables of the active Daltedex interface. Any failure becomes a faulted Task wrapping a
 * System.Exception. The id-based Handle reads the alternate-names cluster preference and calls
 * Update. Update checks that the names are unique, updates the name fields, and then reconciles
 * admin-unit links before grade links. A null or empty code list clears every link of that kind.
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
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Exception = System.Exception;


namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static class PositionUpdatedEvent
    {
        public sealed class Handler : INotificationHandler<EventEnvelope<PositionUpdatedMessage>>
        {
            /// <summary>
            /// IRepository instances are used to load entities that are then changed in place.
            /// IReadOnlyRepository instances are used only for lookups and duplicate checks.
            /// </summary>
            private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
            private IRepository<Position> _positionRepo;
            private IRepository<AdminUnit> _adminUnitRepo;
            private IReadOnlyRepository<Position> _positionReadRepo;
            private IReadOnlyRepository<Grade> _gradeReadRepo;
            private IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
            private IReadOnlyRepository<Employee> _employeeReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo,
                           IRepository<Position> positionRepo,
                           IRepository<AdminUnit> adminUnitRepo,
                           IReadOnlyRepository<Position> positionReadRepo,
                           IReadOnlyRepository<Grade> gradeReadRepo,
                           IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
                           IReadOnlyRepository<Employee> employeeReadRepo,
                           GetClusterPreferences getClusterPreferences)
            {
                _interfaceReadRepo = interfaceReadRepo;
                _positionRepo = positionRepo;
                _adminUnitRepo = adminUnitRepo;
                _positionReadRepo = positionReadRepo;
                _gradeReadRepo = gradeReadRepo;
                _adminUnitReadRepo = adminUnitReadRepo;
                _employeeReadRepo = employeeReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            /// <summary>
            /// Runs synchronously and returns an already completed or already faulted Task, so a
            /// caller awaiting the publish sees the mapping or update error as an exception.
            /// </summary>
            public Task Handle(EventEnvelope<PositionUpdatedMessage> request, CancellationToken cancellationToken)
            {
                var positionUpdatedMessage = request.Event;

                // Only an active Daltedex interface is used, and the first one found is taken if
                // several exist.
                var positionInfoResult = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
                
                if (positionInfoResult.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));
                
                var propertyMapping = positionInfoResult.Value.InterfaceProperties.Where(f => f.MappingCode == positionUpdatedMessage.PropertyCode).TryFirst();

                // An existing but inactive property mapping is reported as an invalid state rather
                // than as not found. This check must stay before the HasNoValue check, because it
                // reads Value only when a mapping exists.
                if (propertyMapping.HasValue && !propertyMapping.Value.IsActive)
                    return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", positionUpdatedMessage.PropertyCode, "MappingCode").Message));

                if (propertyMapping.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", positionUpdatedMessage.PropertyCode).Message));
                
                // Position, grade and admin-unit codes are all looked up only inside the matched
                // property mapping, so the same code under another property does not match.
                var positionMapping = propertyMapping.Value.InterfacePositions.Where(f => f.MappingCode == positionUpdatedMessage.PositionCode).TryFirst();
                
                if (positionMapping.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("InterfacePositionMappings", "InterfacePositionMappings", positionUpdatedMessage.PositionCode).Message));

                var gradeIds = new List<Id>();
                // A null or empty GradeCodes list leaves gradeIds empty. LinkPositionGrades then
                // treats that as a request to remove every grade link of the position, not as
                // "leave grades unchanged".
                if (positionUpdatedMessage.GradeCodes != null && positionUpdatedMessage.GradeCodes.Count > 0)
                {
                    foreach (var gradeCode in positionUpdatedMessage.GradeCodes)
                    {
                        // The loop stops at the first unmapped code and fails the whole event. For
                        // example, codes [G1, G9] with only G1 mapped fail on G9 before anything
                        // is changed.
                        var gradeMapping = propertyMapping.Value.InterfaceGrades.Where(f => f.MappingCode == gradeCode).TryFirst();
                        if (gradeMapping.HasNoValue)
                            return Task.FromException(new Exception(Error.NotFound("InterfaceGradeMappings", "InterfaceGradeMappings", gradeCode).Message));
                        gradeIds.Add(gradeMapping.Value.GradeId);
                    }
                }

                var adminUnitIds = new List<Id>();
                // Same rule as for grades: a null or empty AdminUnitCodes list leads to all
                // admin-unit links of this position being cleared.
                if (positionUpdatedMessage.AdminUnitCodes != null && positionUpdatedMessage.AdminUnitCodes.Count > 0)
                {
                    foreach (var adminUnitCode in positionUpdatedMessage.AdminUnitCodes)
                    {
                        var adminUnitMapping = propertyMapping.Value.InterfaceAdminUnits.Where(f => f.MappingCode == adminUnitCode).TryFirst();
                        if (adminUnitMapping.HasNoValue)
                            return Task.FromException(new Exception(Error.NotFound("InterfaceAdminUnitMappings", "InterfaceAdminUnitMappings", adminUnitCode).Message));
                        adminUnitIds.Add(adminUnitMapping.Value.AdminUnitId);
                    }
                }

                var positionInfo = new PositionInfo()
                {
                    PropertyId = propertyMapping.Value.PropertyId,
                    PositionName = positionUpdatedMessage.PositionName,
                    PositionNameAlternate = positionUpdatedMessage.PositionNameAlternate,
                    GradeIds = gradeIds,
                    AdminUnitIds = adminUnitIds,
                };

                // Calls the id-based overload, which needs the mapped internal position id and the
                // PositionInfo built above.
                var result = Handle(positionMapping.Value.PositionId, positionInfo);

                if (result.IsFailure)
                    return Task.FromException(new Exception(result.Error.Message));

                // The Task<bool> is returned as a plain Task, so the boolean value is not
                // observed.
                return Task.FromResult(true);
            }

            /// <summary>
            /// Fails with the preferences error if cluster preferences cannot be read. Otherwise it
            /// returns the updated Position or the first error from Update.
            /// </summary>
            public Result<Position, Error> Handle(Id positionId, PositionInfo positionInfo)
            {
                var clusterPreferencesResult = _getClusterPreferences.GetData();
                if (clusterPreferencesResult.IsFailure)
                    return clusterPreferencesResult.Error;

                var isUseAlternateNames = clusterPreferencesResult.Value.UseAlternateNames;
                var updateResult = Update(positionId, positionInfo, isUseAlternateNames);
                if (updateResult.IsFailure)
                    return updateResult.Error;

                return updateResult.Value;
            }

            private Result<Position, Error> Update(Id positionId, PositionInfo positionInfo, bool isUseAlternateNames)
            {
                // The position is looked up by both property id and position id; a mismatch
                // between the mapped position and property gives NotFound.
                var position = _positionRepo.Find(new PositionWithGradesSpecification(positionInfo.PropertyId, positionId)).FirstOrDefault();

                if (position == null)
                    return Error.NotFound("Position", "Position", $"{positionInfo.PropertyId} - {positionId}");

                // The uniqueness checks run before any change, so a duplicate name fails with the
                // entity untouched.
                var canHandleResult = CanHandle(positionId, positionInfo, isUseAlternateNames);
                if (canHandleResult.IsFailure)
                    return canHandleResult.Error;


                // Passing position.IsActive back in keeps the active flag as it is; the event only
                // carries names.
                var updateMainInfoResult = position.UpdateMainInfo(positionInfo.PositionName, positionInfo.PositionNameAlternate, position.IsActive, isUseAlternateNames);
                if (updateMainInfoResult.IsFailure)
                    return updateMainInfoResult.Error;

                // Admin-unit links are reconciled before grade links. If that step fails, the
                // method returns before grades are touched, but the name change above has already
                // been applied to the loaded entity.
                updateMainInfoResult = LinkAdminUnitPositions(positionId, positionInfo);
                if (updateMainInfoResult.IsFailure)
                    return updateMainInfoResult.Error;

                updateMainInfoResult = LinkPositionGrades(positionId, positionInfo);
                if (updateMainInfoResult.IsFailure)
                    return updateMainInfoResult.Error;


                return position;
            }

            private Result<bool, Error> LinkPositionGrades(Id positionId, PositionInfo positionInfo)
            {
                // Fetches the position again with the same specification instead of receiving it
                // from Update.
                var position = _positionRepo.Find(new PositionWithGradesSpecification(positionInfo.PropertyId, positionId)).FirstOrDefault();

                if (position == null)
                    return Error.NotFound("Position", "Position", $"{positionInfo.PropertyId} - {positionId}");

                if (positionInfo.GradeIds != null && positionInfo.GradeIds.Count > 0)
                {
                    // Requested grade ids that are not among the property's grades are dropped
                    // without error.
                    var reqPositionGrades = _gradeReadRepo.Find(new GradePKSpecification(positionInfo.PropertyId)).Where(f => positionInfo.GradeIds.Contains(f.GradeId)).ToList();
                    // Requested grades already linked to the position, compared by property and
                    // grade id, are skipped, so a repeated event does not add duplicates.
                    var modifiedPositionGrades = reqPositionGrades.Where(p1 => !position.PositionGrades.Any(p2 => p2.PropertyId == p1.PropertyId && p2.GradeId == p1.GradeId)).ToList();


                    foreach (var value in modifiedPositionGrades)
                        position.AddGrade(value.GradeId);

                    // Existing links that are not in the request are the ones to remove. Grades
                    // just added are in the request, so they are never picked here. Example:
                    // linked {A, B}, requested {B, C} gives AddGrade(C), then A is removed.
                    var modifiedExistingPositionGrades = position.PositionGrades.Where(p => !reqPositionGrades.Any(p2 => p2.PropertyId == p.PropertyId && p2.GradeId == p.GradeId));


                    foreach (var value in modifiedExistingPositionGrades)
                    {
                        // A failed CanDeletePositionGrade means an employee still holds this
                        // position with this grade, so the link is only deactivated. Otherwise it
                        // is deleted.
                        if (CanDeletePositionGrade(positionInfo.PropertyId, positionId, value.GradeId).IsFailure)
                            position.DeactivateGrade(value.GradeId);
                        else
                            position.DeleteGrade(value.GradeId);

                    }
                }
                else
                {
                    var clearPositionGradesResult = ClearPositionGrades(positionInfo.PropertyId, positionId);
                    if (clearPositionGradesResult.IsFailure)
                        return clearPositionGradesResult.Error;
                }

                return true;

            }

            /// <summary>
            /// Removes every grade link of the position, using the same rule as reconciliation:
            /// deactivate when an employee uses the position and grade, delete otherwise. It fails
            /// only when the position is not found.
            /// </summary>
            private Result<bool, Error> ClearPositionGrades(Id propertyId, Id positionId)
            {
                var position = _positionRepo.Find(new PositionWithGradesSpecification(propertyId, positionId)).FirstOrDefault();

                if (position == null)
                    return Error.NotFound("Position", "Position", $"{propertyId} - {positionId}");


                // Only entries whose property and position ids both match are processed.
                var modifiedPositionGrades = position.PositionGrades.Where(p => p.PropertyId == propertyId && p.PositionId == positionId);


                foreach (var value in modifiedPositionGrades)
                {
                    if (CanDeletePositionGrade(propertyId, positionId, value.GradeId).IsFailure)
                        position.DeactivateGrade(value.GradeId);
                    else
                        position.DeleteGrade(value.GradeId);

                }

                return true;
            }

            /// <summary>
            /// Admin-unit links are stored on the AdminUnit aggregate, so this loads admin units of
            /// the property and changes them, not the Position.
            /// </summary>
            private Result<bool, Error> LinkAdminUnitPositions(Id positionId, PositionInfo positionInfo)
            {

                if (positionInfo.AdminUnitIds != null && positionInfo.AdminUnitIds.Count > 0)
                {

                    // Requested admin-unit ids that are not found in the property are dropped
                    // without error.
                    var reqPositionAdminUnits = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(positionInfo.PropertyId))
                                                         .Where(f => positionInfo.AdminUnitIds.Contains(f.AdminUnitId))
                                                         .ToList();

                    // Finds every admin unit of the property that already holds any link to this
                    // position.
                    var existingPositionAdminUnits = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(positionInfo.PropertyId))
                                                         .Where(f => f.AdminUnitPositions.Any(w => w.PositionId == positionId))
                                                         .ToList();



                    // Example: currently linked to U1 and U2, requested U2 and U3. This adds the
                    // position to U3 only, and the next step removes U1.
                    var modifiedPositionAdminUnits = reqPositionAdminUnits.Where(p1 => !existingPositionAdminUnits.Any(p2 => p2.PropertyId == p1.PropertyId && p2.AdminUnitId == p1.AdminUnitId)).ToList();

                    foreach (var value in modifiedPositionAdminUnits)
                        value.AddPosition(positionId);


                    var modifiedExistingPositionAdminUnits = existingPositionAdminUnits.Where(p => !reqPositionAdminUnits.Any(p2 => p2.PropertyId == p.PropertyId && p2.AdminUnitId == p.AdminUnitId)); ;

                    foreach (var value in modifiedExistingPositionAdminUnits)
                    {
                        // A failed CanDeleteAdminUnitPosition means an employee is assigned to
                        // this admin unit and position, so the link is deactivated instead of
                        // deleted.
                        if (CanDeleteAdminUnitPosition(positionInfo.PropertyId, value.AdminUnitId, positionId).IsFailure)
                            value.DeactivatePosition(positionId);
                        else
                            value.DeletePosition(positionId);
                    }
                }
                else
                {
                    var clearAdminUnitsResult = ClearAdminUnitPositions(positionInfo.PropertyId, positionId);
                    if (clearAdminUnitsResult.IsFailure)
                        return clearAdminUnitsResult.Error;
                }


                return true;
            }

            /// <summary>
            /// Removes this position from every admin unit in the property that links to it,
            /// deactivating where an employee still uses the pair. It always returns true.
            /// </summary>
            private Result<bool, Error> ClearAdminUnitPositions(Id propertyId, Id positionId)
            {
                var reqPositionAdminUnits = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(propertyId))
                                                     .Where(f => f.AdminUnitPositions.Any(w => w.PositionId == positionId))
                                                     .ToList();


                foreach (var value in reqPositionAdminUnits)
                {
                    if (CanDeleteAdminUnitPosition(propertyId, value.AdminUnitId, positionId).IsFailure)
                        value.DeactivatePosition(positionId);
                    else
                        value.DeletePosition(positionId);
                }


                return true;
            }

            /// <summary>
            /// Returns a failure, which names one matching employee by property id and employee
            /// number, when any employee of the property has this position id and grade id. Callers
            /// use that failure only to choose deactivation over deletion.
            /// </summary>
            private Result<bool, Error> CanDeletePositionGrade(Id propertyId, Id positionId, Id gradeId)
            {
                var anyEmployeePosition = _employeeReadRepo.Find(new EmployeePKSpecification(propertyId))
                                                           .Where(e => e.PositionId == positionId && e.GradeId == gradeId)
                                                           .TryFirst();


                if (anyEmployeePosition.HasValue)
                    return Error.InvalidEntityState("Employee",
                                                    $"{anyEmployeePosition.Value.PropertyId} - {anyEmployeePosition.Value.EmployeeNumber}",
                                                    "PositionId - GradeId");
                return true;
            }

            /// <summary>
            /// Same check as CanDeletePositionGrade, but it matches employees on admin unit id and
            /// position id.
            /// </summary>
            private Result<bool, Error> CanDeleteAdminUnitPosition(Id propertyId, Id adminUnitId, Id positionId)
            {
                var anyEmployeePosition = _employeeReadRepo.Find(new EmployeePKSpecification(propertyId))
                                                           .Where(e => e.AdminUnitId == adminUnitId && e.PositionId == positionId)
                                                           .TryFirst();


                if (anyEmployeePosition.HasValue)
                    return Error.InvalidEntityState("Employee",
                                                    $"{anyEmployeePosition.Value.PropertyId} - {anyEmployeePosition.Value.EmployeeNumber}",
                                                    "AdminUnitId - PositionId");
                return true;
            }

            /// <summary>
            /// Checks that the name is unique among the property's positions, ignoring case and
            /// excluding the position itself. The incoming name is trimmed but stored names are
            /// not. So " Chef " clashes with a stored "chef", but not with a stored "chef ".
            /// </summary>
            private Result<bool, Error> CanHandle(Id positionId, PositionInfo positionInfo, bool isUseAlternateNames)
            {
                var anyPositionName = _positionReadRepo.Find(new PositionPKSpecification(positionInfo.PropertyId))
                       .Any(p => p.PositionName.ToLower() == positionInfo.PositionName.Trim().ToLower() && p.PositionId != positionId);

                if (anyPositionName)
                    return Error.ValueAlreadyExist("PositionName", "PositionName", positionInfo.PositionName);

                // With alternate names enabled, a blank or whitespace-only alternate name is
                // rejected. The alternate name must also be unique in the same way, and stored
                // positions without one are skipped.
                if (isUseAlternateNames)
                {
                    if (string.IsNullOrWhiteSpace(positionInfo.PositionNameAlternate))
                        return Error.ValueRequired("PositionNameAlternate", "PositionNameAlternate");

                    anyPositionName = _positionReadRepo.Find(new PositionPKSpecification(positionInfo.PropertyId))
                        .Any(p => p.PositionNameAlternate != null && p.PositionId != positionId && p.PositionNameAlternate.ToLower() == positionInfo.PositionNameAlternate.Trim().ToLower());

                    if (anyPositionName)
                        return Error.ValueAlreadyExist("PositionNameAlternate", "PositionNameAlternate", positionInfo.PositionNameAlternate);
                }
                return true;
            }



        }
    }
}
