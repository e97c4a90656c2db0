/*
 * Updates a grade's names and reconciles which positions carry it, and can also detach a grade
 * from all positions of a property. Handle first reads the cluster preferences to learn whether
 * alternate names are in use, then validates through CanHandle, loads the grade, changes its names
 * and adds or removes position links. Before any position loses the grade, CanDeletePositionGrade
 * checks that no employee still holds that position with that grade. Changes are made on entities
 * loaded from the writable repositories; the read-only repositories serve the duplicate, existence
 * and employee checks.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Error = Sky.NetCore.Exception.Error;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;

public class UpdateGrade
{
    /// <summary>
    /// Grades and positions loaded through these writable repositories are changed in place by
    /// UpdateMainInfo, AddGrade and DeleteGrade.
    /// </summary>
    private IRepository<Grade> _gradeRepo;
    private IRepository<Position> _positionRepo;
    private IReadOnlyRepository<Position> _positionReadRepo;
    private IReadOnlyRepository<Grade> _gradeReadRepo;
    private IReadOnlyRepository<Employee> _employeeReadRepo;
    private readonly GetClusterPreferences _getClusterPreferences;

    public UpdateGrade(
        IRepository<Grade> gradeRepo,
        IRepository<Position> positionRepo,
        IReadOnlyRepository<Position> positionReadRepo,
        IReadOnlyRepository<Grade> gradeReadRepo,
        IReadOnlyRepository<Employee> employeeReadRepo,
        GetClusterPreferences getClusterPreferences)
    {
        _gradeRepo = gradeRepo;
        _positionRepo = positionRepo;
        _positionReadRepo = positionReadRepo;
        _gradeReadRepo = gradeReadRepo;
        _employeeReadRepo = employeeReadRepo;
        _getClusterPreferences = getClusterPreferences;
    }

    public Result<bool, Error> Handle(
        Id gradeId,
        GradeInfo gradeInfo)
    {
        var clusterPreferencesResult = _getClusterPreferences.GetData();
        if (clusterPreferencesResult.IsFailure)
            return clusterPreferencesResult.Error;

        var isUseAlternateNames = clusterPreferencesResult.Value.UseAlternateNames;

        // With alternate names on, a blank or whitespace alternate name is rejected before any
        // lookup.
        if (isUseAlternateNames && string.IsNullOrWhiteSpace(gradeInfo.GradeNameAlternate))
            return Error.ValueRequired($"{nameof(gradeInfo.GradeNameAlternate)}");

        // Duplicate names and unknown position ids are rejected here, before the grade is loaded
        // or anything changes.
        var canHandleResult = CanHandle(gradeId, gradeInfo, isUseAlternateNames);

        if (canHandleResult.IsFailure)
            return canHandleResult.Error;

        // CanHandle has passed, but it never checks that the grade exists; a missing grade is
        // reported as not found.
        var grade = _gradeRepo.Find(
                new GradePKSpecification(gradeInfo.PropertyId, gradeId))
            .FirstOrDefault();

        if (grade == null)
            return Error.NotFound(
                nameof(Grade),
                nameof(Grade),
                $"{gradeInfo.PropertyId} - {gradeId}");

        // The result is held and only reported after the position links have been reconciled.
        var result = grade.UpdateMainInfo(
            gradeName: gradeInfo.GradeName,
            gradeNameAlternate: gradeInfo.GradeNameAlternate,
            isUseAlternateNames: isUseAlternateNames);

        // A null or empty PositionIds list leaves the grade's current position links untouched; it
        // does not clear them.
        if (gradeInfo.PositionIds is {Count: > 0})
        {
            // Positions of the grade's property whose ids were requested; CanHandle has already
            // ensured every requested id exists there.
            var reqGradePositions =
                _positionRepo.Find(
                        new PositionWithGradesSpecification(
                            propertyId: grade.PropertyId))
                    .Where(f => gradeInfo.PositionIds.Contains(f.PositionId))
                    .ToList();

            var existingGradePositions =
                _positionRepo.Find(
                        new PositionWithGradesSpecification(propertyId: grade.PropertyId))
                    .Where(f => f.PositionGrades.Any(w => w.GradeId == grade.GradeId))
                    .ToList();

            // Requested positions not yet linked get the grade. For example, requested {A, B} with
            // existing {B, C} adds the grade to A only.
            var newGradePositions =
                reqGradePositions
                    .Where(p1 =>
                        !existingGradePositions.Any(p2 =>
                            p2.PropertyId == p1.PropertyId &&
                            p2.PositionId == p1.PositionId))
                    .ToList();

            foreach (var newGradePosition in newGradePositions)
                newGradePosition.AddGrade(
                    gradeId: grade.GradeId);

            // Linked positions no longer requested lose the grade; in the same example this is C.
            var deletePositions =
                existingGradePositions
                    .Where(p =>
                        !reqGradePositions.Any(p2 =>
                            p2.PropertyId == p.PropertyId &&
                            p2.PositionId == p.PositionId));

            foreach (var deletePosition in deletePositions)
            {
                // The first position still used by an employee with this grade stops the loop and
                // returns its error; additions and earlier removals have already been applied to
                // the loaded entities by then.
                var canDeletePositionGradeResult = CanDeletePositionGrade(
                    propertyId: gradeInfo.PropertyId,
                    positionId: deletePosition.PositionId,
                    gradeId: gradeId);

                if (canDeletePositionGradeResult.IsFailure)
                    return canDeletePositionGradeResult.Error;

                deletePosition.DeleteGrade(
                    gradeId: grade.GradeId);
            }
        }


        // The UpdateMainInfo outcome from above.
        if (result.IsFailure)
            return result.Error;

        return true;
    }

    /// <summary>
    /// Removes the grade from every position of the property that carries it, checking each one for
    /// employees first.
    /// </summary>
    public Result<bool, Error> ClearPositionGrades(Id propertyId, Id gradeId)
    {
        var positions =
            _positionRepo.Find(
                    new PositionWithGradesSpecification(
                        propertyId: propertyId))
                .Where(f => f.PositionGrades.Any(w => w.GradeId == gradeId))
                .ToList();

        foreach (var position in positions)
        {
            var canDeletePositionGradeResult = CanDeletePositionGrade(
                propertyId: propertyId,
                positionId: position.PositionId,
                gradeId: gradeId);

            // Stops at the first position still in use; positions handled before it have already
            // had the grade removed.
            if (canDeletePositionGradeResult.IsFailure)
                return canDeletePositionGradeResult.Error;

            position.DeleteGrade(
                gradeId: gradeId);
        }

        return true;
    }

    /// <summary>
    /// Succeeds only when no employee of the property has both this position and this grade.
    /// </summary>
    private Result<bool, Error> CanDeletePositionGrade(
        Id propertyId,
        Id positionId,
        Id gradeId)
    {
        var existEmployee = _employeeReadRepo.Find(
                new EmployeePKSpecification(propertyId))
            .Where(e => e.PositionId == positionId && e.GradeId == gradeId)
            .TryFirst();

        // The error names the employee found by property and employee number.
        if (existEmployee.HasValue)
            return Error.InvalidEntityState(
                nameof(Employee),
                $"{existEmployee.Value.PropertyId} - {existEmployee.Value.EmployeeNumber}",
                $"{nameof(existEmployee.Value.PositionId)} - {nameof(existEmployee.Value.GradeId)}");

        return true;
    }

    /// <summary>
    /// Validation with no side effects: grade name uniqueness, alternate name uniqueness, and
    /// existence of the requested positions, all within gradeInfo.PropertyId.
    /// </summary>
    private Result<bool, Error> CanHandle(
        Id gradeId,
        GradeInfo gradeInfo,
        bool isUseAlternateNames)
    {
        // Case-insensitive match against other grades of the same property; the grade being
        // updated is excluded, so it may keep its own name. Only the incoming name is trimmed, so
        // " Senior " matches a stored "senior".
        var existsGradeNameInfo = _gradeReadRepo.GetAll()
            .Where(f => f.PropertyId == gradeInfo.PropertyId)
            .Any(p =>
                p.GradeId != gradeId &&
                p.GradeName.ToLower() == gradeInfo.GradeName.Trim().ToLower());

        if (existsGradeNameInfo)
            return Error.BadRequest(null!);

        // The alternate name is compared only when alternate names are in use; grades without an
        // alternate name never match.
        if (isUseAlternateNames && !string.IsNullOrWhiteSpace(gradeInfo.GradeNameAlternate))
        {
            var existsGradeNameAlternateInfo = _gradeReadRepo.GetAll()
                .Where(f => f.PropertyId == gradeInfo.PropertyId)
                .Any(p =>
                    p.GradeId != gradeId &&
                    p.GradeNameAlternate != null &&
                    p.GradeNameAlternate.ToLower() == gradeInfo.GradeNameAlternate.Trim().ToLower());

            if (existsGradeNameAlternateInfo)
                return Error.BadRequest(null!);
        }

        if (gradeInfo.PositionIds is { Count: > 0, })
        {
            var existingPositionIds =
                _positionReadRepo.GetAll()
                    .Where(f => f.PropertyId == gradeInfo.PropertyId)
                    .Select(g => g.PositionId)
                    .ToList();

            // The first requested id not among the property's positions is reported; for example,
            // requested {A, X} where the property has only A and B gives not found for X.
            var newPositionId = gradeInfo.PositionIds
                .FirstOrDefault(positionId => !existingPositionIds.Contains(positionId));

            if (newPositionId != null)
                return Error.NotFound(
                    nameof(Position),
                    nameof(Position),
                    $"{gradeInfo.PropertyId} - {newPositionId}");
        }

        return true;
    }
}
