using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Employees;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
  public partial class AddEmployeeType
  {
    /// <summary>
    /// Checks the names, creates the type under the next id of its property and queues it in the
    /// repository; nothing is saved here.
    /// </summary>
    private Result<EmployeeType, Error> Add(EmployeeTypeInfo typeInfo, bool isUseAlternateNames)
    {
      var canHandleResult = CanHandle(typeInfo, isUseAlternateNames);
      if (canHandleResult.IsFailure)
        return canHandleResult.Error;

      var employeeTypeId = _employeeTypeRepo.GetNextId(t => t.EmployeeTypeId, t => t.PropertyId == typeInfo.PropertyId);

      var employeeTypeResult = EmployeeType.Factory.Create(typeInfo.PropertyId, employeeTypeId, typeInfo.EmployeeTypeName,
        typeInfo.EmployeeTypeNameAlternate, isUseAlternateNames);
      if (employeeTypeResult.IsFailure)
        return employeeTypeResult.Error;

      _employeeTypeRepo.Add(employeeTypeResult.Value);
      return employeeTypeResult.Value;
    }
  }
}
