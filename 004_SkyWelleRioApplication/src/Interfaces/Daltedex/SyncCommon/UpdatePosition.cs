/*
 * Applies a position update from a PositionInfo request, and can separately clear a position's
 * grade and admin-unit links. Handle reads the cluster preferences and then calls Update. Update
 * loads the position and runs CanHandle's checks before changing anything. It then renames the
 * position and brings its admin-unit and grade links in line with the requested id lists. Every
 * link removal first asks the employee repository whether any employee still holds that
 * combination, and refuses if one does. The writable repositories supply the entities that get
 * changed, while the read-only ones serve the duplicate, existence and employee checks.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Application.Clusters.Queries.Common;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    /// <summary>
    /// Holds no state between calls beyond the injected repositories and the preferences query.
    /// </summary>
    public class UpdatePosition
    {
        private IRepository<Position> _positionRepo;
        private IRepository<AdminUnit> _adminUnitRepo;
        private IReadOnlyRepository<Position> _positionReadRepo;
        private IReadOnlyRepository<Grade> _gradeReadRepo;
        private IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public UpdatePosition(
           IRepository<Position> positionRepo,
           IRepository<AdminUnit> adminUnitRepo,
           IReadOnlyRepository<Position> positionReadRepo,
           IReadOnlyRepository<Grade> gradeReadRepo,
           IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
           IReadOnlyRepository<Employee> employeeReadRepo,
           GetClusterPreferences getClusterPreferences)
        {
            this._positionRepo = positionRepo;
            this._adminUnitRepo = adminUnitRepo;
            this._positionReadRepo = positionReadRepo;
            this._gradeReadRepo = gradeReadRepo;
            this._adminUnitReadRepo = adminUnitReadRepo;
            this._employeeReadRepo = employeeReadRepo;
            this._getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// A failing preferences query is reported as a plain BadRequest and nothing is loaded.
        /// When alternate names are in use and the request's alternate name is blank, the request
        /// object itself is changed so the alternate copies PositionName. The required-alternate
        /// check in CanHandle can then only fail when PositionName is blank too.
        /// </summary>
        public Result<Position, Error> Handle(Id positionId, PositionInfo positionInfo)
        {
            var preferencesResult = _getClusterPreferences.GetData();
            if (preferencesResult.IsFailure)
                return Error.BadRequest();

            var usePreferences = preferencesResult.Value.UseAlternateNames;

            if (usePreferences && string.IsNullOrWhiteSpace(positionInfo.PositionNameAlternate))
                positionInfo.PositionNameAlternate = positionInfo.PositionName;

            // The flag read here is passed through Update to both CanHandle and UpdateMainInfo, so
            // validation and the update follow the same setting.
            Result<Position, Error> positionResult = Update(positionId, positionInfo, isUseAlternateNames: usePreferences);
            if (positionResult.IsFailure)
                return positionResult.Error;

            return positionResult.Value;
        }

        /// <summary>
        /// Steps run in a fixed order and return on the first failure: load, validate, rename,
        /// admin-unit links, grade links. Validation comes before any change, but changes already
        /// made to loaded entities by an earlier step are not undone here if a later step fails.
        /// </summary>
        private Result<Position, Error> Update(Id positionId, PositionInfo positionInfo, bool isUseAlternateNames)
        {
            Position position = _positionRepo.Find(new PositionWithGradesSpecification(positionInfo.PropertyId, positionId))
                                                         .FirstOrDefault();
            if (position is null)
                return Error.NotFound(
                    "Position",
                    "Position",
                    $"{positionInfo.PropertyId} - {positionId}");

            var canHandleResult = CanHandle(positionId, positionInfo, isUseAlternateNames);
            if (canHandleResult.IsFailure)
                return canHandleResult.Error;

            // The position's current IsActive is passed back unchanged, so this update never
            // activates or deactivates it.
            var updateMainInfoResult = position.UpdateMainInfo(positionInfo.PositionName, positionInfo.PositionNameAlternate, position.IsActive, isUseAlternateNames);
            if (updateMainInfoResult.IsFailure)
                return updateMainInfoResult.Error;

            updateMainInfoResult = LinkAdminUnitPositions(positionId, positionInfo);
            if (updateMainInfoResult.IsFailure)
                return updateMainInfoResult.Error;

            updateMainInfoResult = LinkPositionGrades(positionId, positionInfo);
            if (updateMainInfoResult.IsFailure)
                return updateMainInfoResult.Error;

            return position;
        }

        /// <summary>
        /// Loads the position again with its grades, then treats GradeIds as the full wanted set.
        /// For example, current grades {A,B} and requested {B,C} add C, then remove A unless an
        /// employee still holds this position with grade A. A null or empty GradeIds leaves the
        /// grades untouched rather than clearing them.
        /// </summary>
        private Result<bool, Error> LinkPositionGrades(Id positionId, PositionInfo positionInfo)
        {
            var position = _positionRepo.Find(new PositionWithGradesSpecification(positionInfo.PropertyId, positionId))
                                                         .FirstOrDefault();

            if (position is null)
                return Error.NotFound(
                   "Position",
                   "Position",
                   $"{positionInfo.PropertyId} - {positionId}");

            if (positionInfo.GradeIds != null && positionInfo.GradeIds.Count > 0)
            {
                // Only grades found for this property are kept, so a requested id with no matching
                // grade is dropped from the wanted set here. CanHandle has already rejected such
                // ids before this runs.
                List<Grade> reqPositionGrades = _gradeReadRepo.Find(new GradePKSpecification(positionInfo.PropertyId))
                                                  .Where(f => positionInfo.GradeIds.Contains(f.GradeId))
                                                  .ToList();

                var newGradePositions = reqPositionGrades.Where(p1 => !position.PositionGrades.Any(p2 =>
                                                            p2.PropertyId == p1.PropertyId &&
                                                            p2.GradeId == p1.GradeId)).ToList();
                foreach (var gradePos in newGradePositions)
                    position.AddGrade(gradePos.GradeId);

                // This query is evaluated lazily inside the loop below, after the additions, and
                // newly added grades are in the wanted set, so they are never picked for removal.
                var missingPositionGrades = position.PositionGrades.Where(p => !reqPositionGrades.Any(p2 => p2.PropertyId == p.PropertyId && p2.GradeId == p.GradeId));

                foreach (var gradePos in missingPositionGrades)
                {
                    // Removal stops at the first grade an employee still holds, and grades removed
                    // earlier in the loop stay removed.
                    var canDeletePositionGradeResult = CanDeletePositionGrade(positionInfo.PropertyId, positionId, gradePos.GradeId);

                    if (canDeletePositionGradeResult.IsFailure)
                        return canDeletePositionGradeResult.Error;

                    position.DeleteGrade(gradePos.GradeId);
                }
            }

            return true;
        }
        /// <summary>
        /// All-or-nothing within the method: every grade of the position is checked against
        /// employees first, and ClearGrades runs only when none is still in use. For example, if
        /// one employee holds grade A, the error is returned and grades A, B and C all remain.
        /// </summary>
        public Result<bool, Error> ClearPositionGrades(Id propertyId, Id positionId)
        {
            var position = _positionRepo.Find(new PositionWithGradesSpecification(propertyId, positionId))
                                        .FirstOrDefault();

            if (position is null)
                return Error.NotFound("Position", "Position", $"{propertyId} - {positionId}");

            var positionGrades = position.PositionGrades.Where(p => p.PropertyId == propertyId && p.PositionId == positionId);

            foreach (var positionGrade in positionGrades)
            {
                var validationResult = CanDeletePositionGrade(propertyId, positionId, positionGrade.GradeId);

                if (validationResult.IsFailure)
                    return validationResult.Error;
            }

            position.ClearGrades();

            return true;
        }

        /// <summary>
        /// Position links are stored on the AdminUnit side, so this works on admin units rather
        /// than on the position. The wanted set is the requested units in the property, and the
        /// current set is the units whose AdminUnitPositions already contain this position. A null
        /// or empty AdminUnitIds changes nothing.
        /// </summary>
        private Result<bool, Error> LinkAdminUnitPositions(Id positionId, PositionInfo positionInfo)
        {
            if (positionInfo.AdminUnitIds != null && positionInfo.AdminUnitIds.Count > 0)
            {
                var reqPositionAdminUnits = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(positionInfo.PropertyId))
                                                      .Where(f => positionInfo.AdminUnitIds.Contains(f.AdminUnitId))
                                                      .ToList();

                var existingPositionAdminUnits = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(positionInfo.PropertyId))
                                                         .Where(f => f.AdminUnitPositions.Any(w => w.PositionId == positionId))
                                                         .ToList();

                // A unit is matched on both PropertyId and AdminUnitId. Only units that are
                // requested but not yet linked get AddPosition, so an existing link is never added
                // twice.
                var newAdminUnitPositions = reqPositionAdminUnits.Where(p1 => !existingPositionAdminUnits.Any(p2 => p2.PropertyId == p1.PropertyId && p2.AdminUnitId == p1.AdminUnitId)).ToList();
                foreach (var adminUnit in newAdminUnitPositions)
                    adminUnit.AddPosition(positionId);

                //remove adminUnit Position if found in the existing adminUnit Position but not in request
                var unneededExistingPositionAdminUnits = existingPositionAdminUnits.Where(p => !reqPositionAdminUnits.Any(p2 => p2.PropertyId == p.PropertyId && p2.AdminUnitId == p.AdminUnitId));

                foreach (var existingPositionAdminUnit in unneededExistingPositionAdminUnits)
                {
                    // Removal stops at the first unit where an employee still has this admin unit
                    // and position, and units unlinked earlier in the loop stay unlinked.
                    var canDeleteResult = CanDeleteAdminUnitPosition(positionInfo.PropertyId, existingPositionAdminUnit.AdminUnitId, positionId);

                    if (canDeleteResult.IsFailure)
                        return canDeleteResult.Error;

                    existingPositionAdminUnit.DeletePosition(positionId);
                }
            }

            return true;
        }

        /// <summary>
        /// Unlike ClearPositionGrades, this checks and unlinks one unit at a time. A blocked unit
        /// returns an error after the units before it were already unlinked on the loaded entities.
        /// When no unit links the position, it returns true without doing anything.
        /// </summary>
        public Result<bool, Error> ClearAdminUnitPositions(Id propertyId, Id positionId)
        {
            var unneededExistingAdminUnitPositions = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(propertyId))
                                                         .Where(f => f.AdminUnitPositions.Any(w => w.PositionId == positionId))
                                                         .ToList();

            foreach (var existingAdminUnitPositions in unneededExistingAdminUnitPositions)
            {
                var canDeleteResult = CanDeleteAdminUnitPosition(propertyId, existingAdminUnitPositions.AdminUnitId, positionId);

                if (canDeleteResult.IsFailure)
                    return canDeleteResult.Error;

                existingAdminUnitPositions.DeletePosition(positionId);
            }

            return true;
        }
        /// <summary>
        /// Looks for any employee in the property holding this exact position and grade pair. The
        /// error names the first such employee by property and employee number.
        /// </summary>
        private Result<bool, Error> CanDeletePositionGrade(Id propertyId, Id positionId, Id gradeId)
        {
            var employee = _employeeReadRepo.Find(new EmployeePKSpecification(propertyId)).Where(e => e.PositionId == positionId && e.GradeId == gradeId).TryFirst();

            if (employee.HasValue)
                return Error.InvalidEntityState("Employee",
                                                $"{employee.Value.PropertyId} - {employee.Value.EmployeeNumber}",
                                                "PositionId - GradeId");

            return true;
        }
        /// <summary>
        /// Same guard as CanDeletePositionGrade, applied to the admin unit and position pair
        /// instead.
        /// </summary>
        private Result<bool, Error> CanDeleteAdminUnitPosition(Id propertyId, Id adminUnitId, Id positionId)
        {
            var employee = _employeeReadRepo.Find(new EmployeePKSpecification(propertyId)).Where(e => e.AdminUnitId == adminUnitId && e.PositionId == positionId).TryFirst();

            if (employee.HasValue)
                return Error.InvalidEntityState("Employee",
                                                $"{employee.Value.PropertyId} - {employee.Value.EmployeeNumber}",
                                                "AdminUnitId - PositionId");

            return true;
        }

        /// <summary>
        /// Validation only, with no changes made, and checks run in order with the first failure
        /// returned. Name matching ignores case and trims the requested name, but stored names are
        /// compared untrimmed. The position being updated is excluded from the match. For example,
        /// requesting "Manager " clashes with another position stored as "manager", but not with
        /// this position's own name.
        /// </summary>
        private Result<bool, Error> CanHandle(Id positionId, PositionInfo positionInfo, bool isUseAlternateNames)
        {
            var exixtingPosition = _positionReadRepo.Find(new PositionPKSpecification(positionInfo.PropertyId))
                                                   .Any(p => p.PositionName.ToLower() == positionInfo.PositionName.Trim().ToLower()
                                                             && p.PositionId != positionId);

            if (exixtingPosition)
                return Error.ValueAlreadyExist(
                nameof(positionInfo.PositionName),
                nameof(positionInfo.PositionName),
                positionInfo.PositionName);

            if (isUseAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(positionInfo.PositionNameAlternate))
                    return Error.ValueRequired(
                    nameof(positionInfo.PositionNameAlternate),
                    nameof(positionInfo.PositionNameAlternate));

                // Positions with no alternate name are skipped, so a null alternate never counts
                // as a clash.
                exixtingPosition = _positionReadRepo.Find(new PositionPKSpecification(positionInfo.PropertyId))
                                                    .Any(p => p.PositionNameAlternate != null
                                                              && p.PositionId != positionId
                                                              && p.PositionNameAlternate.ToLower() == positionInfo.PositionNameAlternate.Trim().ToLower());

                if (exixtingPosition)
                    return Error.ValueAlreadyExist(
                    nameof(positionInfo.PositionNameAlternate),
                    nameof(positionInfo.PositionNameAlternate),
                    positionInfo.PositionNameAlternate);
            }

            // Requested grade ids must all exist as grades of the same property, and the first one
            // missing is reported. For example, GradeIds {G1, G9} with only G1 in the property
            // gives NotFound for G9.
            if (positionInfo.GradeIds != null && positionInfo.GradeIds.Count > 0)
            {
                var existingGradeIds = _gradeReadRepo.GetAll()
                                                     .Where(g => g.PropertyId == positionInfo.PropertyId)
                                                     .Select(g => g.GradeId)
                                                     .ToList();
                var nonExistingGradeId = positionInfo.GradeIds.FirstOrDefault(gradeId => !existingGradeIds.Contains(gradeId));

                if (nonExistingGradeId != null)
                    return Error.NotFound(
                    "Grade",
                    "Grade",
                    $"{positionInfo.PropertyId} - {nonExistingGradeId}");
            }

            // Applies the same existence rule to the requested admin unit ids, using the admin
            // units of the same property.
            if (positionInfo.AdminUnitIds != null && positionInfo.AdminUnitIds.Count > 0)
            {
                var existingAdminUnitIds = _adminUnitReadRepo.GetAll()
                                                             .Where(au => au.PropertyId == positionInfo.PropertyId)
                                                             .Select(au => au.AdminUnitId)
                                                             .ToList();
                var nonExistingAdminUnitId = positionInfo.AdminUnitIds.FirstOrDefault(adminUnitId => !existingAdminUnitIds.Contains(adminUnitId));

                if (nonExistingAdminUnitId != null)
                    return Error.NotFound(
                    "AdminUnit",
                    "AdminUnit",
                    $"{positionInfo.PropertyId} - {nonExistingAdminUnitId}");
            }

            return true;
        }
    }
}
