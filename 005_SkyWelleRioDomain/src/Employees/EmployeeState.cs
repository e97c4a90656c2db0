/*
 * Defines the three employee states, Current, Terminated and Archived, with ids 1, 2 and 3. It
 * supplies the resource manager used for their names and the column names under which the state
 * table stores id, name and alternate name.
 */
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.Resources;

namespace Sky.WelleRio.Domain.Employees
{
    public class EmployeeState : Enumeration, ISystemTable
    {
        private EmployeeState()
        {
        }
        private EmployeeState(Id id, string name) : base(id, name)
        {
        }


        public override ResourceManager GetResourceManager()
        {
            return EmployeeStates.ResourceManager;
        }
        public override string GetIdDatabaseField()
        {
            return "EmployeeStateId";
        }

        public override string GetNameDatabaseField()
        {
            return "EmployeeStateName";
        }

        public override string GetNameAlternateDatabaseField()
        {
            return "EmployeeStateNameAlternate";
        }

        /// <summary>
        /// These ids match the values that Employee's lifecycle methods assign to EmployeeStateId.
        /// </summary>
        public static readonly EmployeeState Current = new(Id.Of(1), "Current");
        public static readonly EmployeeState Terminated = new(Id.Of(2), "Terminated");
        public static readonly EmployeeState Archived = new(Id.Of(3), "Archived");

    }
}
