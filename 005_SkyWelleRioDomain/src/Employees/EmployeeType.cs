using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using CSharpFunctionalExtensions;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Employees;

/// <summary>
/// Employee Type Class for wellerio domain.
/// </summary>
public class EmployeeType : AggregateRoot
{
    /// <summary>
    /// Constructor of the Employee Type aggregate class
    /// </summary>
    /// <param name="propertyId"> propertyId</param>
    /// <param name="employeeTypeId"> employeeTypeId</param>
    /// <param name="employeeTypeName"> Employee Type Name</param>
    public EmployeeType(Id propertyId, Id employeeTypeId, string employeeTypeName)
    {
        PropertyId = propertyId;
        EmployeeTypeId = employeeTypeId;
        EmployeeTypeName = employeeTypeName;
    }

    /// <summary>
    /// propertyId
    /// </summary>
    public Id PropertyId { get; private set; }

    /// <summary>
    /// Employee Type Id
    /// </summary>
    public Id EmployeeTypeId { get; private set; }

    /// <summary>
    /// employeeTypeName
    /// </summary>
    [MaxLength(20)]
    public string EmployeeTypeName { get;  private set; }

    /// <summary>
    /// Employee alternate name
    /// </summary>
    [MaxLength(20)]
    public string? EmployeeTypeNameAlternate { get; private set; }


    /// <summary>
    /// Null until StartSync or SetSynced is called; after that it only ever holds SyncState.Pending
    /// or SyncState.Synced.
    /// </summary>
    public Id? SyncStateId { get; private set; }

    /// <summary>
    /// Update Basic Info
    /// </summary>
    /// <param name="typeName">Type Name</param>
    /// <param name="typeNameAlternate">Alternate Name</param>
    /// <param name="isUseAlternateNames">isUseAlternateNames</param>
    /// <returns>True if update successful, Error object otherwise</returns>
    public Result<bool, Error> UpdateMainInfo(string typeName, string typeNameAlternate, bool isUseAlternateNames)
    {
        // Whitespace-only names are rejected; an accepted name is stored as given, without
        // trimming.
        if (string.IsNullOrWhiteSpace(typeName)) return Error.ValueRequired(nameof(typeName), nameof(typeName));
        
        // The alternate name is required only when alternate names are in use.
        if ( isUseAlternateNames && string.IsNullOrWhiteSpace(typeNameAlternate))
            return Error.ValueRequired(nameof(typeNameAlternate), nameof(typeNameAlternate));

        EmployeeTypeName = typeName;
        
        // When alternate names are off, the stored alternate name is left as it was rather than
        // cleared.
        if (isUseAlternateNames) EmployeeTypeNameAlternate = string.IsNullOrWhiteSpace(typeNameAlternate) ? null : typeNameAlternate.Trim();

        return true;
    }


    /// <summary>
    /// Marks the record as waiting to sync; SetSynced moves it to synced. Neither checks the
    /// current state, so calls can repeat in any order.
    /// </summary>
    public void StartSync()
        => SyncStateId = SyncState.Pending;
    public void SetSynced()
        => SyncStateId = SyncState.Synced;

    #region Factory Class

    /// <summary>
    /// Factory to create and validate Employee Type
    /// </summary>
    public static class Factory
    {
        /// <summary>
        /// Create new employee type
        /// </summary>
        public static Result<EmployeeType, Error> Create(Id propertyId,
        Id employeeTypeId, string typeName, string typeNameAlternate, bool isUseAlternateNames)
        {
            // The factory applies the same name rules as UpdateMainInfo, so an invalid type is
            // never created.
            if (string.IsNullOrWhiteSpace(typeName)) return Error.ValueRequired(nameof(typeName), nameof(typeName));

            if (isUseAlternateNames && string.IsNullOrWhiteSpace(typeNameAlternate))
                return Error.ValueRequired(nameof(typeNameAlternate), nameof(typeNameAlternate));

            var employeeType = new EmployeeType(propertyId, employeeTypeId, typeName);

            // A new type built with alternate names off keeps a null alternate name.
            if (isUseAlternateNames)
                employeeType.EmployeeTypeNameAlternate = string.IsNullOrWhiteSpace(typeNameAlternate) ? null : typeNameAlternate.Trim();
          
            return employeeType;
        }
    }


    #endregion

}
