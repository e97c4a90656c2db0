/*
 * Validates and applies a change to an existing employee's job details: position, position state,
 * admin unit, grade, joining date and employee type. Handle first requires cluster preferences to
 * load and the employee to exist. CanHandle then checks each referenced record and the links
 * between them, all scoped to the same PropertyId. Only after that is the free-text position state
 * mapped to an ID and passed to the employee's UpdateJob. The first failure at any step is
 * returned as an Error, and success is returned as true.
 */
using System.Linq;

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
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public class UpdateEmployeeJobDetails
    {
        /// <summary>
        /// This is the only repository with write access; every reference lookup below goes through
        /// read-only repositories.
        /// </summary>
        readonly IRepository<Employee> _employeeRepo;
        readonly IReadOnlyRepository<Grade> _gradeReadRepo;
        readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        readonly IReadOnlyRepository<Position> _positionReadRepo;
        readonly IReadOnlyRepository<AdminUnitPosition> _adminUnitPositionReadRepo;
        readonly IReadOnlyRepository<PositionGrade> _positionGradeReadRepo;

        /// <summary>
        /// Handle only checks whether this query fails; a failure stops the update before any
        /// lookup is made.
        /// </summary>
        readonly Application.Clusters.Queries.Common.GetClusterPreferences _getClusterPreferences;

        public UpdateEmployeeJobDetails(
            IRepository<Employee> employeeRepo,
            IReadOnlyRepository<Grade> gradeReadRepo,
            IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
            IReadOnlyRepository<Position> positionReadRepo,
            IReadOnlyRepository<AdminUnitPosition> adminUnitPositionReadRepo,
            IReadOnlyRepository<PositionGrade> positionGradeReadRepo,
            Application.Clusters.Queries.Common.GetClusterPreferences getClusterPreferences
        )
        {
            _employeeRepo = employeeRepo;
            _gradeReadRepo = gradeReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _positionReadRepo = positionReadRepo;
            _adminUnitPositionReadRepo = adminUnitPositionReadRepo;
            _positionGradeReadRepo = positionGradeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// Steps run in a fixed order, and each one returns on its first failure. A missing
        /// employee is therefore reported before any problem with the requested admin unit,
        /// position or grade. Errors and the final true become the result through the implicit
        /// conversions of Result&lt;bool, Error&gt;.
        /// </summary>
        public Result<bool, Error> Handle(EmployeeJobDetailsInfo employeeJobDetailsInfo)
        {
            // Get configurations
            var getClusterPreferencesResult = _getClusterPreferences.GetData();
            if (getClusterPreferencesResult.IsFailure)
            {
                return getClusterPreferencesResult.Error;
            }

            // The lookup uses the employee's key of PropertyId plus EmployeeNumber. TryFirst
            // yields an empty Maybe when nothing matches, so no exception is thrown for a missing
            // employee.
            var employee = _employeeRepo.Find(new EmployeePKSpecification(employeeJobDetailsInfo.PropertyId, employeeJobDetailsInfo.EmployeeNumber))
                .TryFirst();
            if (employee.HasNoValue)
            {
                return Error.NotFound("Employee", nameof(Employee), $"{employeeJobDetailsInfo.PropertyId} - {employeeJobDetailsInfo.EmployeeNumber}");
            }

            // Validation runs only after the employee is confirmed, and it uses the incoming IDs
            // rather than the employee's current job.
            var canHandleResult = CanHandle(employeeJobDetailsInfo);
            if (canHandleResult.IsFailure)
            {
                return canHandleResult.Error;
            }

            // Any value other than "probation" or "in-charge", compared case-insensitively, falls
            // back to Permanent, including misspellings. A null PositionState also falls back to
            // Permanent.
            var positionStateId = PositionState.Permanent.ID;
            if (employeeJobDetailsInfo.PositionState?.ToLower() == "probation")
                positionStateId = PositionState.Probation.ID;
            else if (employeeJobDetailsInfo.PositionState?.ToLower() == "in-charge")
                positionStateId = PositionState.InCharge.ID;

            // UpdateJob receives the raw IDs from the request, which CanHandle has already
            // checked. Any domain rule it enforces comes back as its own Error.
            var result = employee.Value.UpdateJob(
                employeeJobDetailsInfo.PositionId,
                positionStateId,
                employeeJobDetailsInfo.AdminUnitId,
                employeeJobDetailsInfo.GradeId,
                employeeJobDetailsInfo.JoiningDate,
                employeeJobDetailsInfo.EmployeeTypeId);

            if (result.IsFailure)
            {
                return result.Error;
            }

            return true;
        }

        /// <summary>
        /// Checks run in this order: admin unit, position, grade, the admin unit to position link,
        /// and the position to grade link. For each one, an existing but inactive record gives
        /// InvalidEntityState naming the failing property, and a missing record gives NotFound.
        /// Success is returned only if all five pass.
        /// </summary>
        private Result<bool, Error> CanHandle(EmployeeJobDetailsInfo employeeInfo)
        {
            var adminUnit = _adminUnitReadRepo.Find(new AdminUnitWithPositionsSpecification(employeeInfo.PropertyId, employeeInfo.AdminUnitId))
            .TryFirst();
            // Inactivity is tested before tree level, so an inactive unit that is not a leaf
            // reports "IsActive" rather than "NodeLevel".
            if (adminUnit.HasValue && !adminUnit.Value.IsActive)
            {
                return Error.InvalidEntityState("AdminUnit", $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId}", "IsActive");
            }
            else if (adminUnit.HasValue && !adminUnit.Value.NestedSet.IsLastLevel())
            {
                return Error.InvalidEntityState("AdminUnit", $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId}", "NodeLevel");
            }
            else if (adminUnit.HasNoValue)
            {
                return Error.NotFound("AdminUnit", nameof(AdminUnit), $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId}");
            }

            var position = _positionReadRepo.Find(new PositionWithGradesSpecification(employeeInfo.PropertyId, employeeInfo.PositionId))
                .TryFirst();
            if (position.HasValue && !position.Value.IsActive)
            {
                return Error.InvalidEntityState("Position", $"{employeeInfo.PropertyId} - {employeeInfo.PositionId}", "IsActive");
            }
            else if (position.HasNoValue)
            {
                return Error.NotFound("Position", nameof(Position), $"{employeeInfo.PropertyId} - {employeeInfo.PositionId}");
            }


            var grade = _gradeReadRepo.Find(new GradePKSpecification(employeeInfo.PropertyId, employeeInfo.GradeId))
                .TryFirst();
            if (grade.HasValue && !grade.Value.IsActive)
            {
                return Error.InvalidEntityState("Grade", $"{employeeInfo.PropertyId} - {employeeInfo.GradeId}", "IsActive");
            }
            else if (grade.HasNoValue)
            {
                return Error.NotFound("Grade", nameof(Grade), $"{employeeInfo.PropertyId} - {employeeInfo.GradeId}");
            }

            // The requested position must be linked to the requested admin unit in the same
            // property. If several rows match, only the first one returned decides whether the
            // link counts as active.
            var adminUnitPosition = _adminUnitPositionReadRepo.GetAll().Where(aup => aup.PropertyId == employeeInfo.PropertyId && aup.AdminUnitId == employeeInfo.AdminUnitId && aup.PositionId == employeeInfo.PositionId)
                .TryFirst();
            if (adminUnitPosition.HasValue && !adminUnitPosition.Value.IsActive)
            {
                return Error.InvalidEntityState("AdminUnitPosition", $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId} - {employeeInfo.PositionId}", "IsActive");
            }
            else if (adminUnitPosition.HasNoValue)
            {
                return Error.NotFound("AdminUnitPosition", nameof(AdminUnitPosition), $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId} - {employeeInfo.PositionId}");
            }

            // The requested grade must be allowed for the requested position. For example, a valid
            // position with an active grade still fails with NotFound if no PositionGrade row
            // pairs the two.
            var positionGrade = _positionGradeReadRepo.GetAll().Where(f => f.PropertyId == employeeInfo.PropertyId && f.PositionId == employeeInfo.PositionId && f.GradeId == employeeInfo.GradeId)
                .TryFirst();
            if (positionGrade.HasValue && !positionGrade.Value.IsActive)
            {
                return Error.InvalidEntityState("PositionGrade", $"{employeeInfo.PropertyId} - {employeeInfo.PositionId} - {employeeInfo.GradeId}", "IsActive");
            }
            else if (positionGrade.HasNoValue)
            {
                return Error.NotFound("PositionGrade", nameof(PositionGrade), $"{employeeInfo.PropertyId} - {employeeInfo.PositionId} - {employeeInfo.GradeId}");
            }

            return true;
        }
    }
}
