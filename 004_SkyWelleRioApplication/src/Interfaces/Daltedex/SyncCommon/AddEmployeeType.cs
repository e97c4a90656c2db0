/*
 * Adds an employee type for a property, gated by cluster preferences. Handle first reads the
 * cluster preferences; when they call for alternate names, it demands a non-blank alternate name
 * before passing the request and that flag to Add, whose outcome it returns unchanged. A failed
 * preference read or a missing alternate name ends the call before Add runs. CanHandle holds the
 * duplicate checks, matching names within the property without regard to case.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Linq;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
  public partial class AddEmployeeType
  {
    private readonly GetClusterPreferences _getClusterPreferences;
    private IReadOnlyRepository<EmployeeType> _employeeTypeReadRepo;
    private IRepository<EmployeeType> _employeeTypeRepo;

    public AddEmployeeType(
        IReadOnlyRepository<EmployeeType> employeeTypeReadRepo,
        IRepository<EmployeeType> employeeTypeRepo,
        GetClusterPreferences getClusterPreferences)
    {
      _employeeTypeReadRepo = employeeTypeReadRepo;
      _employeeTypeRepo = employeeTypeRepo;
      _getClusterPreferences = getClusterPreferences;
    }


    /// <summary>
    /// Errors convert implicitly to a failed Result, so each early return passes the error through
    /// as it is.
    /// </summary>
    public Result<EmployeeType, Error> Handle(EmployeeTypeInfo typeInfo)
    {
      var clusterPreferencesResult = _getClusterPreferences.GetData();
      if (clusterPreferencesResult.IsFailure)
        return clusterPreferencesResult.Error;

      var useAlternateNames = clusterPreferencesResult.Value.UseAlternateNames;
      // A name that is empty or only whitespace counts as missing. With the preference off, the
      // alternate name is not checked at all.
      if (useAlternateNames && string.IsNullOrWhiteSpace(typeInfo.EmployeeTypeNameAlternate))
        return Error.ValueRequired("EmployeeTypeNameAlternate");

      var result = Add(typeInfo, useAlternateNames);

      if (result.IsFailure)
        return result.Error;

      return result.Value;

    }

    private Result<bool, Error> CanHandle(EmployeeTypeInfo typeInfo, bool isUseAlternateNames)
    {
      // Only the incoming name is trimmed, so input "  Chef " matches a stored "chef" but not a
      // stored " chef".
      var exists = _employeeTypeReadRepo.Find(new EmployeeTypesPKSpecification(typeInfo.PropertyId))
                                 .Any(l => l.EmployeeTypeName.ToLower() == typeInfo.EmployeeTypeName.Trim().ToLower());

      if (exists)
        return Error.ValueAlreadyExist("EmployeeTypeName", "EmployeeTypeName", typeInfo.EmployeeTypeName);
      if (isUseAlternateNames)
      {
        if (string.IsNullOrWhiteSpace(typeInfo.EmployeeTypeNameAlternate))
          return Error.ValueRequired("EmployeeTypeNameAlternate", "EmployeeTypeNameAlternate");

        // Stored types with no alternate name are skipped rather than compared, so they never
        // count as duplicates.
        exists = _employeeTypeReadRepo.Find(new EmployeeTypesPKSpecification(typeInfo.PropertyId))
                                      .Any(l => (l.EmployeeTypeNameAlternate != null && l.EmployeeTypeNameAlternate.ToLower() == typeInfo.EmployeeTypeNameAlternate.Trim().ToLower()));
        if (exists)
          return Error.ValueAlreadyExist("EmployeeTypeNameAlternate", "EmployeeTypeNameAlternate", typeInfo.EmployeeTypeNameAlternate);

      }

      return true;

    }

  }
}
