/*
 * Deletes an employee type of a property only while no employee of that property still uses it.
 * Handle wraps delete, which first finds the type by property and type id, then runs CanHandle
 * against the employee repository. It removes the type only if both checks pass, and either
 * failure is returned as the error of Handle.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
  public class DeleteEmployeeType
  {

    private readonly GetClusterPreferences _getClusterPreferences;
    private IReadOnlyRepository<EmployeeType> _employeeTypeReadRepo;
    private IRepository<EmployeeType> _employeeTypeRepo;
    private IReadOnlyRepository<Employee> _employeeReadRepo;

    public DeleteEmployeeType(
        IReadOnlyRepository<EmployeeType> employeeTypeReadRepo,
        IRepository<EmployeeType> employeeTypeRepo,
        GetClusterPreferences getClusterPreferences,
        IReadOnlyRepository<Employee> employeeReadRepo)
    {
      _employeeTypeReadRepo = employeeTypeReadRepo;
      _employeeTypeRepo = employeeTypeRepo;
      _getClusterPreferences = getClusterPreferences;
      _employeeReadRepo = employeeReadRepo;
    }


    /// <summary>
    /// Returns true on success; any error from delete is passed through unchanged.
    /// </summary>
    public Result<bool, Error> Handle(Id propertyId, Id typeId)
    {
      var result = delete(propertyId, typeId);

      if (result.IsFailure)
        return result.Error;

      return true;

    }
    private Result<bool, Error> delete(Id propertyId, Id typeId)
    {
      var employeeType = _employeeTypeRepo.Find(new EmployeeTypesPKSpecification(propertyId, typeId)).TryFirst();
      if (employeeType.HasNoValue)
        return Error.NotFound("EmployeeType", "EmployeeType", $"{propertyId} - {typeId}");


      // The existence check runs first, so an unknown type id fails as NotFound even when
      // employees still reference it.
      var canHandleResult = CanHandle( propertyId, typeId);
      if (canHandleResult.IsFailure)
        return canHandleResult.Error;

      _employeeTypeRepo.Remove(employeeType.Value);
      return true;

    }
    private Result<bool, Error> CanHandle( Id propertyId, Id typeId)
    {
      // Scans the property's employees for one whose type id equals typeId. The error names the
      // first such employee by property and employee number, so callers learn of one blocking
      // employee, not all of them.
      var employeeWithType = _employeeReadRepo.Find(new EmployeePKSpecification(propertyId))
                                   .Where(e => e.EmployeeTypeId == typeId).TryFirst();
      if (employeeWithType.HasValue)
        return Error.InvalidEntityState("Employee", $"{employeeWithType.Value.PropertyId} - {employeeWithType.Value.EmployeeNumber}", "EmployeeTypeId");


      return true;

    }
  }
}
