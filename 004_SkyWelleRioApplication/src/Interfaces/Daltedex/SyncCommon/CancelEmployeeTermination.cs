/*
 * Reverses an employee's termination, but only after checking that the record can be brought back.
 * Handle requires the cluster preferences lookup to succeed. It then finds the employee by
 * property id and employee number and requires the employee to be in the Terminated state.
 * CanHandle then checks, in a fixed order, that the employee's admin unit, position, grade,
 * admin-unit/position pairing and position/grade pairing all exist and are active. The first
 * failed step returns its NotFound or InvalidEntityState error, and CancelTermination is reached
 * only when every step passes.
 */
using CSharpFunctionalExtensions;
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

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;

public class CancelEmployeeTermination
{
      private readonly IRepository<Employee> _employeeRepo;
      private readonly IReadOnlyRepository<Grade> _gradeReadRepo;
      private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
      private readonly IReadOnlyRepository<Position> _positionReadRepo;
      private readonly IReadOnlyRepository<AdminUnitPosition> _adminUnitPositionReadRepo;
      private readonly IReadOnlyRepository<PositionGrade> _positionGradeReadRepo;
      private readonly Clusters.Queries.Common.GetClusterPreferences _getClusterPreferences;

      public CancelEmployeeTermination(IRepository<Employee> employeeRepo, IReadOnlyRepository<Grade> gradeReadRepo, IReadOnlyRepository<AdminUnit> adminUnitReadRepo, IReadOnlyRepository<Position> positionReadRepo, IReadOnlyRepository<AdminUnitPosition> adminUnitPositionReadRepo, IReadOnlyRepository<PositionGrade> positionGradeReadRepo, Clusters.Queries.Common.GetClusterPreferences getClusterPreferences)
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
      /// Returns true once the termination has been cancelled; otherwise returns the error from the
      /// first failed step. For example, an employee whose state is not Terminated gets
      /// InvalidEntityState naming EmployeeStateId, and no later check runs.
      /// </summary>
      public Result<bool, Error> Handle(Id propertyId, string employeeNumber)
      {
            //Get Current cluster data
            var pref = _getClusterPreferences.GetData();
            // A failed preferences lookup stops the handler before any employee lookup, and its
            // error is passed through unchanged.
            if (pref.IsFailure)
                  return pref.Error;

            // GET Employee Data.
            var employeeRes = _employeeRepo.Find(new EmployeePKSpecification(propertyId, employeeNumber)).FirstOrDefault();
            // A null result means no employee matches this property id and employee number. The
            // NotFound key is built as "propertyId - employeeNumber".
            if (employeeRes == null)
                  return Error.NotFound(nameof(Employee), nameof(Employee), $"{propertyId} - {employeeNumber}");

            // Only a terminated employee can have the termination cancelled; any other state is
            // rejected.
            if (employeeRes.EmployeeStateId != EmployeeState.Terminated.ID)
                  return Error.InvalidEntityState(nameof(Employee), $"{employeeRes.PropertyId} - {employeeRes.EmployeeNumber}", nameof(employeeRes.EmployeeStateId));

            var sync = CanHandle(employeeRes);

            if (sync.IsFailure)
                  return sync.Error;

            // Reached only after every check has passed, so the employee is changed only when its
            // old assignment still points at valid, active records.
            employeeRes.CancelTermination();

            return true;
      }

      /// <summary>
      /// Checks the admin unit first, then the position, the grade, the admin-unit/position link
      /// and the position/grade link, and returns at the first problem. Returns true only when all
      /// five records are found and active, and each error key lists the ids used in the lookup.
      /// </summary>
      private Result<bool, Error> CanHandle(Employee employeeInfo)
      {
            // AdminUnit Synchronizaion
            var adminUnitInfo = _adminUnitReadRepo.Find(new AdminUnitWithPositionsSpecification(employeeInfo.PropertyId, employeeInfo.AdminUnitId)).TryFirst();
            if (adminUnitInfo.HasValue)
            {
                  if (adminUnitInfo.Value.IsActive == false)
                        return Error.InvalidEntityState(nameof(AdminUnit), $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId}", nameof(adminUnitInfo.Value.IsActive));
                  // An active admin unit is still rejected unless it sits on the last level of the
                  // nested-set tree. In that case the error names NodeLevel rather than IsActive.
                  if (adminUnitInfo.Value.NestedSet.IsLastLevel() == false)
                        return Error.InvalidEntityState(nameof(AdminUnit), $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId}", nameof(adminUnitInfo.Value.NestedSet.NodeLevel));
            }
            else
                  return Error.NotFound(nameof(AdminUnit), nameof(AdminUnit), $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId}");

            // Position Synchronization
            var positionInfo = _positionReadRepo.Find(new PositionWithGradesSpecification(employeeInfo.PropertyId, employeeInfo.PositionId)).TryFirst();
            if (positionInfo.HasValue)
            {
                  if (positionInfo.Value.IsActive == false)
                        return Error.InvalidEntityState(nameof(Position), $"{employeeInfo.PropertyId} - {employeeInfo.PositionId}", nameof(positionInfo.Value.IsActive));
            }
            else
                  return Error.NotFound(nameof(Position), nameof(Position), $"{employeeInfo.PropertyId} - {employeeInfo.PositionId}");


            // Grade Synchronization
            var gradeInfo = _gradeReadRepo.Find(new GradePKSpecification(employeeInfo.PropertyId, employeeInfo.GradeId)).TryFirst();
            if (gradeInfo.HasValue)
            {
                  if (gradeInfo.Value.IsActive == false)
                        return Error.InvalidEntityState(nameof(Grade), $"{employeeInfo.PropertyId} - {employeeInfo.GradeId}", nameof(gradeInfo.Value.IsActive));
            }
            else
                  return Error.NotFound(nameof(Grade), nameof(Grade), $"{employeeInfo.PropertyId} - {employeeInfo.GradeId}");


            // AdminUnitPosition Synchronization
            var auPosRes = _adminUnitPositionReadRepo.GetAll().Where(aup => aup.PropertyId == employeeInfo.PropertyId && aup.AdminUnitId == employeeInfo.AdminUnitId && aup.PositionId == employeeInfo.PositionId).TryFirst();
            if (auPosRes.HasValue)
            {
                  if (auPosRes.Value.IsActive == false)
                        return Error.InvalidEntityState(nameof(AdminUnitPosition), $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId} - {employeeInfo.PositionId}", nameof(auPosRes.Value.IsActive));
            }
            else
                  return Error.NotFound(nameof(AdminUnitPosition), nameof(AdminUnitPosition), $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId} - {employeeInfo.PositionId}");

            // PositionGrade Synchronization
            var posGradeRes = _positionGradeReadRepo.GetAll().Where(f => f.PropertyId == employeeInfo.PropertyId && f.PositionId == employeeInfo.PositionId && f.GradeId == employeeInfo.GradeId).TryFirst();
            if (posGradeRes.HasValue)
            {
                  if (posGradeRes.Value.IsActive == false)
                        return Error.InvalidEntityState(nameof(PositionGrade), $"{employeeInfo.PropertyId} - {employeeInfo.PositionId} - {employeeInfo.GradeId}", nameof(posGradeRes.Value.IsActive));
            }
            else
                  return Error.NotFound(nameof(PositionGrade), nameof(PositionGrade), $"{employeeInfo.PropertyId} - {employeeInfo.PositionId} - {employeeInfo.GradeId}");

            return true;
      }
}
