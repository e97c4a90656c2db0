using System.ComponentModel.DataAnnotations;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Positions;

/// <summary>
/// Employee Collection Item Class for wellerio domain.
/// </summary>
public class EmployeeCollectionItem : Entity
{
    /// <summary>
    /// Employee Collection Item Class Constructor
    /// </summary>
    /// <param name="propertyId"></param>
    /// <param name="collectionId"></param>
    /// <param name="employeeNumber"></param>
    public EmployeeCollectionItem(Id propertyId, Id collectionId, string employeeNumber)
    {
        // No validation happens here; a caller passing a null or empty number gets an item holding
        // it.
        PropertyId = propertyId;
        CollectionId = collectionId;
        EmployeeNumber = employeeNumber;
    }

    /// <summary>
    /// Property Id
    /// </summary>
    public Id PropertyId { get; private set; }

    /// <summary>
    /// Collection Id
    /// </summary>
    public Id CollectionId { get; private set; }

    /// <summary>
    /// Employee Number
    /// </summary>
    [MaxLength(6)]
    public string EmployeeNumber { get; private set; }
    public virtual EmployeeCollection EmployeeCollection { get; private set; } = null!;


    #region Factory Class
    /// <summary>
    /// Factory to create and validate Employee Collection Item
    /// </summary>
    public static class Factory
    {
        /// <summary>
        /// Create new Employee Collection Item
        /// </summary>
        /// <param name="propertyId"></param>
        /// <param name="collectionId"></param>
        /// <param name="employeeNumber"></param>
        /// <returns></returns>
        public static EmployeeCollectionItem Create(Id propertyId, Id collectionId, string employeeNumber)
        {
            // Always succeeds; duplicate checks belong to the owning EmployeeCollection.
            return new EmployeeCollectionItem(propertyId, collectionId, employeeNumber);
        }
    }
    #endregion
}
