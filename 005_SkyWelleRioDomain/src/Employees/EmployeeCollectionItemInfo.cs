/*
 * Pairs an employee number with an Added or Deleted marker. Two instances are equal only when both
 * the number and the marker match.
 */
using Sky.NetCore.Model;

namespace Sky.WelleRio.Domain.Employees
{
    public class EmployeeCollectionItemInfo : ValueObject
    {
        public string EmployeeNumber { get; private set; }
        public EmployeeCollectionInfo.EntityState State { get; private set; }

        private EmployeeCollectionItemInfo(string employeeNumber,
            EmployeeCollectionInfo.EntityState state)
        {
            EmployeeNumber = employeeNumber;
            State = state;
        }

        /// <summary>
        /// Does no validation, so an empty or null employee number is accepted.
        /// </summary>
        public static EmployeeCollectionItemInfo Create(string employeeNumber, EmployeeCollectionInfo.EntityState state)
        {
            return new EmployeeCollectionItemInfo(employeeNumber, state);
        }

        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            // The same number tagged Added and Deleted gives two unequal items, so both can sit in
            // one list.
            yield return EmployeeNumber;
            yield return State;
        }
    }
}
