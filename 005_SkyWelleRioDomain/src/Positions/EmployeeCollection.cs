using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.SystemCollections;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using CSharpFunctionalExtensions;

namespace Sky.WelleRio.Domain.Positions;

/// <summary>
/// Employee Collection Class for wellerio domain.
/// </summary>
public class EmployeeCollection : CollectionBase
{
    /// <summary>
    /// Holds at most one item per employee number, enforced by AddEmployee and the factory.
    /// </summary>
    private readonly List<EmployeeCollectionItem> _employeeCollectionItems = new();

    public EmployeeCollection(Id propertyId, Id collectionId, string collectionName)
        : base(propertyId, collectionId, collectionName) { }

    /// <summary>
    /// Employee Collection Item List
    /// </summary>
    public virtual IReadOnlyList<EmployeeCollectionItem> EmployeeCollectionItems => _employeeCollectionItems.ToList();

    #region Behaviour

    /// <summary>
    /// Add Employee to collection
    /// </summary>
    /// <param name="employeeNumber">Employee Number</param>
    public Result<bool, Error> AddEmployee(string employeeNumber)
    {
        // Matching is exact and ordinal, so "A1" and "a1" count as different employees.
        if (_employeeCollectionItems.Any(p => p.EmployeeNumber == employeeNumber))
            return Error.ValueAlreadyExist(nameof(Employee), nameof(Employee.EmployeeNumber), employeeNumber);

        var employeeCollectionItem = EmployeeCollectionItem.Factory.Create(PropertyId, CollectionId, employeeNumber);
        _employeeCollectionItems.Add(employeeCollectionItem);

        return true;
    }

    /// <summary>
    /// Delete Employee from collection
    /// </summary>
    /// <param name="employeeNumber">Employee Number</param>
    public Result<bool, Error> DeleteEmployee(string employeeNumber)
    {
        // Removes only the first match, which is enough because numbers are unique in the list.
        var employeeCollectionItem = _employeeCollectionItems.Where(p => p.EmployeeNumber == employeeNumber).TryFirst();
        if (!employeeCollectionItem.HasValue)
            return Error.NotFound(nameof(Employee), nameof(Employee.EmployeeNumber), employeeNumber);

        _employeeCollectionItems.Remove(employeeCollectionItem.Value);

        return true;
    }

    /// <summary>
    /// Update Basic Info
    /// </summary>
    /// <param name="collectionName">Collection name</param>
    /// <param name="collectionNameAlternate">Collection Alternate name</param>
    /// <param name="useAlternateNames">isUseAlternateNames</param>
    public Result<bool, Error> UpdateMainInfo(string collectionName, string collectionNameAlternate, bool useAlternateNames)
    {
        // The name must not be empty, and it is stored only after the alternate-name check has
        // passed.
        if (string.IsNullOrWhiteSpace(collectionName))
            return Error.ValueRequired(nameof(CollectionName), nameof(CollectionName));
        if (useAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(collectionNameAlternate))
                return Error.ValueRequired(nameof(CollectionNameAlternate), nameof(CollectionNameAlternate));
            // Unlike the factory, this stores the alternate name untrimmed.
            CollectionNameAlternate = collectionNameAlternate;
        }
        CollectionName = collectionName;
        return true;
    }

    /// <summary>
    /// Only the Added entries end up in the collection; every existing item is dropped, whether or
    /// not it was marked Deleted. Entries in any other state are ignored.
    /// </summary>
    public Result<bool, Error> ReplaceEmployees(List<EmployeeCollectionItemInfo> employeeCollectionItemInfos)
    {
        var employeesToDeleteByEnum = employeeCollectionItemInfos.Where(e => e.State == EmployeeCollectionInfo.EntityState.Deleted)
                        .Select(e => e.EmployeeNumber)
                        .ToList();

        var employeesToAdd = employeeCollectionItemInfos.Where(e => e.State == EmployeeCollectionInfo.EntityState.Added).ToList();

        

        // check that every employee to delete exists in the collection
        var employeeInTheCollectionDoesNotExist = employeesToDeleteByEnum
            .Where(e => !_employeeCollectionItems.Any(i => i.EmployeeNumber == e))
            .TryFirst();
        // This check runs before anything changes, so a missing number leaves the collection as it
        // was.
        if (employeeInTheCollectionDoesNotExist.HasValue)
            return Error.NotFound(nameof(Employee), nameof(Employee.EmployeeNumber), employeeInTheCollectionDoesNotExist.Value);

        _employeeCollectionItems.Clear();
        foreach (var employeeToAdd in employeesToAdd)
        {
            // AddEmployee's duplicate check means repeated Added numbers are kept once; its result
            // is not checked.
            AddEmployee(employeeToAdd.EmployeeNumber);
        }

        // validate that employee collection has at least one Employee(s)
        if (_employeeCollectionItems.Count == 0)
            return CollectionMustHaveEmployees();

        return true;
    }

    public static Error CollectionMustHaveEmployees()
        => new(nameof(EmployeeCollection), "Collection must have at least one employee");

    public static Error CannotDeleteLastEmployeeInTheCollection()
        => new(nameof(EmployeeCollection), "Cannot delete the last employee in the collection");
    #endregion

    #region Factory Class
    /// <summary>
    /// Factory to create and validate Employee Collection
    /// </summary>
    public static class Factory
    {
        /// <summary>
        /// Create new Employee Collection
        /// </summary>
        /// <param name="collectionId">Employee Collection Id</param>
        /// <param name="employeeNumbers">List of employee numbers</param>
        /// <param name="collectionName">Employee Collection name</param>
        /// <param name="collectionNameAlternate">Employee Collection alternate name</param>
        /// <param name="propertyId">Property Id</param>
        /// <param name="useAlternateNames">is using alternate name</param>
        public static Result<EmployeeCollection, Error> Create(Id propertyId,
            Id collectionId,
            string collectionName,
            string collectionNameAlternate,
            List<string> employeeNumbers,
            bool useAlternateNames)
        {
            //check that collection has at least one employee number
            if (employeeNumbers.Count == 0) return CollectionMustHaveEmployees();

            //check that employee collection has a name
            if (string.IsNullOrWhiteSpace(collectionName))
                return Error.ValueRequired(nameof(CollectionName), nameof(CollectionName));

            // Checks run in order: empty list, name, alternate name, duplicates. The first failure
            // is the one returned.
            if (useAlternateNames && string.IsNullOrWhiteSpace(collectionNameAlternate))
                return Error.ValueRequired(nameof(CollectionNameAlternate), nameof(CollectionNameAlternate));

            // check that no duplicated employee number
            var duplicatedEmployeeNumber = employeeNumbers.GroupBy(p => p)
                .FirstOrDefault(g => g.Count() > 1);

            if (duplicatedEmployeeNumber != null)
                return Error.ValueAlreadyExist(nameof(EmployeeCollectionItem.EmployeeNumber), nameof(EmployeeCollectionItem.EmployeeNumber), duplicatedEmployeeNumber.Key);


            var collectionItems = new List<EmployeeCollectionItem>();
            foreach (var employeeNumber in employeeNumbers)
            {
                var collectionItem = EmployeeCollectionItem.Factory.Create(propertyId, collectionId, employeeNumber);
                collectionItems.Add(collectionItem);
            }

            var employeeCollection = new EmployeeCollection(propertyId, collectionId, collectionName);
            employeeCollection._employeeCollectionItems.AddRange(collectionItems);

            // If alternate names are off, any supplied alternate name is discarded.
            employeeCollection.CollectionNameAlternate = useAlternateNames && !string.IsNullOrWhiteSpace(collectionNameAlternate)
                    ? collectionNameAlternate.Trim()
                    : null;

            return employeeCollection;
        }
    }
    #endregion
}
