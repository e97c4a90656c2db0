/*
 * Brings an employee record from a sync feed back into service: an unknown employee is hired
 * through HireEmployee, an archived one is validated and updated in place, and any other existing
 * state is rejected. Handle reads the cluster preferences first and then looks the employee up by
 * property and employee number. Only for an archived record does it call CanHandle, which checks
 * the target admin unit, position, grade and their links against the read-only repositories. Once
 * those checks pass it writes the main info, then the job data, then marks the employee rehired,
 * stopping at the first failed result.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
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
using System;
using System.Linq;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public class RehireEmployee
    {
        private IRepository<Employee> _employeeRepo;

        private readonly IReadOnlyRepository<Grade> _gradeReadRepo;
        private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly IReadOnlyRepository<AdminUnitPosition> _adminUnitPositionReadRepo;
        private readonly IReadOnlyRepository<PositionGrade> _positionGradeReadRepo;
        /// <summary>
        /// Used only when no employee matches the incoming key, so a rehire of someone never seen
        /// becomes a plain hire.
        /// </summary>
        private HireEmployee _hireEmployee;

        private readonly GetClusterPreferences _getClusterPreferences;

        public RehireEmployee(
            IRepository<Employee> employeeRepo,
            IReadOnlyRepository<Grade> gradeReadRepo,
            IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
            IReadOnlyRepository<Position> positionReadRepo,
            IReadOnlyRepository<AdminUnitPosition> adminUnitPositionReadRepo,
            IReadOnlyRepository<PositionGrade> positionGradeReadRepo,
            HireEmployee hireEmployee,
            GetClusterPreferences getClusterPreferences)
        {
            _employeeRepo = employeeRepo;
            _gradeReadRepo = gradeReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _positionReadRepo = positionReadRepo;
            _adminUnitPositionReadRepo = adminUnitPositionReadRepo;
            _positionGradeReadRepo = positionGradeReadRepo;
            _hireEmployee = hireEmployee;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// Returns true on success or the first Error met. A failure from the cluster preferences
        /// query stops every path, including the hire path, even though only the archived path uses
        /// UseAlternateNames.
        /// </summary>
        public Result<bool, Error> Handle(EmployeeInfo employeeInfo)
        {
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
            {
                return clusterPreferencesResult.Error;
            }
            var useAlternateNames = clusterPreferencesResult.Value.UseAlternateNames;

            // Property id plus employee number form the lookup key; TryFirst yields a Maybe, so
            // several matches take the first and no match leads to the hire branch.
            var employee = _employeeRepo.Find(new EmployeePKSpecification(employeeInfo.PropertyId, employeeInfo.EmployeeNumber))
                .TryFirst();

            if (employee.HasNoValue)
            {
                var handleResult = _hireEmployee.Handle(employeeInfo);
                if (handleResult.IsFailure)
                    return handleResult.Error;
                return true;
            }
            else if (employee.Value.EmployeeStateId != EmployeeState.Archived.ID)
            {
                // Only archived employees can be rehired; a current employee, for example, comes
                // back as an invalid EmployeeStateId error naming its property and number.
                return Error.InvalidEntityState("Employee", $"{employee.Value.PropertyId} - {employee.Value.EmployeeNumber}", "EmployeeStateId");
            }

            // All reference checks run before any change to the entity, so a missing or inactive
            // admin unit, position or grade leaves the employee as loaded.
            var handleCanHandleResult = CanHandle(employeeInfo);
            if (handleCanHandleResult.IsFailure)
                return handleCanHandleResult.Error;
            

            // The match ignores case; any value other than probation or in-charge, including an
            // empty one, becomes permanent. A null PositionState also becomes permanent.
            var positionState = PositionState.Permanent.ID;
            if (employeeInfo.PositionState?.ToLower() == "probation")
                positionState = PositionState.Probation.ID;
            else if (employeeInfo.PositionState?.ToLower() == "in-charge")
                positionState = PositionState.InCharge.ID;
            // Gender defaults to male: only a case-insensitive "female" selects female, so null,
            // empty or any other text such as "F" stays male.
            var gender = Gender.Male.ID;
            if (employeeInfo.Gender != null && employeeInfo.Gender.ToLower() == "female")
                gender = Gender.Female.ID;
            // Both name sets are passed, and useAlternateNames from the cluster preferences read
            // at the start goes along with them.
            var handleUpdateResult = employee.Value.UpdateMainInfo(employeeInfo.EmployeeName1, employeeInfo.EmployeeName2, employeeInfo.EmployeeName3, employeeInfo.EmployeeName4,
            employeeInfo.EmployeeName1Alternate, employeeInfo.EmployeeName2Alternate, employeeInfo.EmployeeName3Alternate, employeeInfo.EmployeeName4Alternate,
                employeeInfo.Email, employeeInfo.MobileNumber, employeeInfo.NationalityCode, gender, useAlternateNames);

            if (handleUpdateResult.IsFailure)
                return handleUpdateResult.Error;

            var updateJobResult = employee.Value.UpdateJob(employeeInfo.PositionId, positionState, employeeInfo.AdminUnitId, employeeInfo.GradeId, employeeInfo.JoiningDate, employeeInfo.EmployeeTypeId);
            if (updateJobResult.IsFailure)
                return updateJobResult.Error;

            // Reached only when both UpdateMainInfo and UpdateJob succeeded, since a failure of
            // either returns before this state change.
            employee.Value.Rehire();
            return true;
        }

        /// <summary>
        /// Checks run in a fixed order (admin unit, position, grade, admin unit position, position
        /// grade) and return the first failure. With both an inactive position and an unknown
        /// grade, the caller sees only the Position IsActive error.
        /// </summary>
        private Result<bool, Error> CanHandle(EmployeeInfo employeeInfo)
        {
            var adminUnit = _adminUnitReadRepo.Find(new AdminUnitWithPositionsSpecification(employeeInfo.PropertyId, employeeInfo.AdminUnitId))
                .TryFirst();
            // For the admin unit, the active check and the last-level check come before the
            // not-found check; each guards on HasValue, so a missing unit falls through to
            // NotFound.
            if (adminUnit.HasValue && !adminUnit.Value.IsActive)
                return Error.InvalidEntityState("AdminUnit", $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId}", "IsActive");
            // Only a unit whose NestedSet.IsLastLevel returns true is accepted; otherwise the
            // error names NodeLevel.
            if (adminUnit.HasValue && !adminUnit.Value.NestedSet.IsLastLevel())
            {
                return Error.InvalidEntityState("AdminUnit", $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId}", "NodeLevel");
            }
            if (adminUnit.HasNoValue)
                return Error.NotFound("AdminUnit", "AdminUnit", $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId}");

            var position = _positionReadRepo.Find(new PositionWithGradesSpecification(employeeInfo.PropertyId, employeeInfo.PositionId))
                .TryFirst();
            if (position.HasValue && !position.Value.IsActive)
                return Error.InvalidEntityState("Position", $"{employeeInfo.PropertyId} - {employeeInfo.PositionId}", "IsActive");
            if (position.HasNoValue)
                return Error.NotFound("Position", "Position", $"{employeeInfo.PropertyId} - {employeeInfo.PositionId}");

            var grade = _gradeReadRepo.Find(new GradePKSpecification(employeeInfo.PropertyId, employeeInfo.GradeId))
                .TryFirst();
            if (grade.HasValue && !grade.Value.IsActive)
                return Error.InvalidEntityState("Grade", $"{employeeInfo.PropertyId} - {employeeInfo.GradeId}", "IsActive");
            if (grade.HasNoValue)
                return Error.NotFound("Grade", "Grade", $"{employeeInfo.PropertyId} - {employeeInfo.GradeId}");

            // The admin unit must offer the position: a link row matched on property, admin unit
            // and position has to exist and be active, apart from the unit and position being
            // active themselves.
            var adminUnitPosition = _adminUnitPositionReadRepo.GetAll()
                .Where(aup => aup.PropertyId == employeeInfo.PropertyId && aup.AdminUnitId == employeeInfo.AdminUnitId && aup.PositionId == employeeInfo.PositionId)
                .TryFirst();
            if (adminUnitPosition.HasValue && !adminUnitPosition.Value.IsActive)
                return Error.InvalidEntityState("AdminUnitPosition", $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId} - {employeeInfo.PositionId}", "IsActive");
            if (adminUnitPosition.HasNoValue)
                return Error.NotFound("AdminUnitPosition", "AdminUnitPosition", $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId} - {employeeInfo.PositionId}");

            // Likewise the grade must be linked to the position for this property; an active
            // position and an active grade without an active PositionGrade row still fail.
            var positionGrade = _positionGradeReadRepo.GetAll()
                .Where(f => f.PropertyId == employeeInfo.PropertyId && f.PositionId == employeeInfo.PositionId && f.GradeId == employeeInfo.GradeId)
                .TryFirst();
            if (positionGrade.HasValue && !positionGrade.Value.IsActive)
                return Error.InvalidEntityState("PositionGrade", $"{employeeInfo.PropertyId} - {employeeInfo.PositionId} - {employeeInfo.GradeId}", "IsActive");
            if (positionGrade.HasNoValue)
                return Error.NotFound("PositionGrade", "PositionGrade", $"{employeeInfo.PropertyId} - {employeeInfo.PositionId} - {employeeInfo.GradeId}");

            return true;
        }
    }
}
