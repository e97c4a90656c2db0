/*
 * Updates the names of an existing employee type from incoming sync data. Handle loads the cluster
 * preferences to learn whether alternate names are in use, and it requires an alternate name when
 * they are. The update method then finds the type by property id and type id, runs the uniqueness
 * checks in CanHandle, and passes both names and the flag to the entity's UpdateMainInfo. The
 * first failing step returns its Error and stops the rest.
 */
using System.Linq.Expressions;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;

public class UpdateEmployeeType
{
    private readonly GetClusterPreferences _getClusterPreferences;
    /// <summary>
    /// The read repository serves the uniqueness queries, and the writable one loads the entity
    /// that gets changed.
    /// </summary>
    private IReadOnlyRepository<EmployeeType> _employeeTypeReadRepo;
    private IRepository<EmployeeType> _employeeTypeRepo;

    public UpdateEmployeeType(IReadOnlyRepository<EmployeeType> employeeTypeReadRepo
        , IRepository<EmployeeType> employeeTypeRepo,
        GetClusterPreferences getClusterPreferences)
    {
        _employeeTypeReadRepo = employeeTypeReadRepo;
        _employeeTypeRepo = employeeTypeRepo;
        _getClusterPreferences = getClusterPreferences;
    }

    public Result<bool, Error> Handle(Id typeId, EmployeeTypeInfo typeInfo)
    {
        var preferencesResult = _getClusterPreferences.GetData();

        if (preferencesResult.IsFailure)
            return preferencesResult.Error;

        var useAlternateNames = preferencesResult.Value.UseAlternateNames;

        // With alternate names on, an alternate name that is null, empty or only whitespace is
        // rejected before any lookup.
        if (useAlternateNames && string.IsNullOrWhiteSpace(typeInfo.EmployeeTypeNameAlternate))
            return Error.ValueRequired(nameof(typeInfo.EmployeeTypeNameAlternate));

        var result = update(typeId, typeInfo, useAlternateNames);

        if (result.IsFailure)
            return result.Error;

        return true;
    }

    private Result<bool, Error> update(Id typeId, EmployeeTypeInfo typeInfo, bool isUseAlternateNames)
    {
        var entity = _employeeTypeRepo
            .Find(new EmployeeTypesPKSpecification(typeInfo.PropertyId, typeId))
            .TryFirst();

        // A missing type is reported as NotFound, keyed by property id and type id, and no
        // uniqueness check runs.
        if (entity.HasNoValue)
            return Error.NotFound("EmployeeType", "EmployeeType", $"{typeInfo.PropertyId} - {typeId}");

        var canHandle = CanHandle(typeId, typeInfo, isUseAlternateNames);

        if (canHandle.IsFailure)
            return canHandle.Error;

        var result = entity.Value.UpdateMainInfo(typeInfo.EmployeeTypeName, typeInfo.EmployeeTypeNameAlternate,
            isUseAlternateNames);

        if (result.IsFailure)
            return result.Error;

        return true;
    }

    /// <summary>
    /// Checks that no other type of the same property already uses the name, or the alternate name
    /// when that flag is on. Matching ignores case, and only the incoming value is trimmed. An
    /// incoming " Chef " therefore clashes with a stored "chef" but not with a stored "chef ". The
    /// type being updated is excluded by its id, so keeping its own name passes.
    /// </summary>
    private Result<bool, Error> CanHandle(Id typeId, EmployeeTypeInfo typeInfo, bool isUseAlternateNames)
    {
        // unique checks
        if (_employeeTypeReadRepo.Find(new EmployeeTypesPKSpecification(typeInfo.PropertyId))
            .Any(l =>
                l.EmployeeTypeName.ToLower() == typeInfo.EmployeeTypeName.Trim().ToLower() &&
                l.EmployeeTypeId != typeId))
            return Error.ValueAlreadyExist(nameof(EmployeeTypeInfo.EmployeeTypeName), nameof(EmployeeTypeInfo.EmployeeTypeName), typeInfo.EmployeeTypeName);

        if (isUseAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(typeInfo.EmployeeTypeNameAlternate))
                return Error.ValueRequired(nameof(EmployeeTypeInfo.EmployeeTypeNameAlternate), nameof(EmployeeTypeInfo.EmployeeTypeNameAlternate));

            // Stored types without an alternate name are skipped, so they never count as a clash.
            if (_employeeTypeReadRepo.Find(new EmployeeTypesPKSpecification(typeInfo.PropertyId))
                .Any(l =>
                    l.EmployeeTypeId != typeId &&
                    (l.EmployeeTypeNameAlternate != null &&
                     l.EmployeeTypeNameAlternate.ToLower() ==
                     typeInfo.EmployeeTypeNameAlternate.Trim().ToLower())))
                return Error.ValueAlreadyExist(nameof(typeInfo.EmployeeTypeNameAlternate),
                    nameof(typeInfo.EmployeeTypeNameAlternate), typeInfo.EmployeeTypeNameAlternate);
        }

        return true;
    }
}
