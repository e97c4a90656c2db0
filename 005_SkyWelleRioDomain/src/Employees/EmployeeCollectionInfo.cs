/*
 * Carries a named set of employee numbers, each tagged Added or Deleted, as a value object whose
 * equality depends on CollectionName alone.
 */
using Sky.NetCore.Model;

namespace Sky.WelleRio.Domain.Employees
{
    public class EmployeeCollectionInfo : ValueObject
    {
        /// <summary>
        /// The constructor replaces this default with the caller's list and keeps that same list
        /// reference, so a null argument is stored as null.
        /// </summary>
        public List<EmployeeCollectionItemInfo> EmployeeCollectionItemsInfo { get; private set; } = new();

        public string? CollectionName { get; private set; }
        public string? CollectionNameAlternate { get; private set; }

        /// <summary>
        /// Only the values 1 and 3 are defined. Casting any other integer still compiles but
        /// matches neither name.
        /// </summary>
        public enum EntityState : int
        {
            Added = 1,
            Deleted = 3,
        }


    public EmployeeCollectionInfo(string? collectionName, string? collectionNameAlternate, List<EmployeeCollectionItemInfo> employeeCollectionItemsInfo)
        {
            CollectionName = collectionName;
            CollectionNameAlternate = collectionNameAlternate;
            EmployeeCollectionItemsInfo = employeeCollectionItemsInfo;
        }

        public static EmployeeCollectionInfo Create(string? collectionName, string? collectionNameAlternate, List<EmployeeCollectionItemInfo> employeeCollectionItemsInfo)
        {
            return new EmployeeCollectionInfo(collectionName, collectionNameAlternate, employeeCollectionItemsInfo);
        }


        /// <summary>
        /// Two instances with the same name count as equal even when their alternate names or items
        /// differ.
        /// </summary>
        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return CollectionName;
        }
    }
}
