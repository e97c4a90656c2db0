/*
 * Builds a new employee type from synced info. The cluster preferences are read first because
 * their alternate-names flag goes into the factory; then an id is drawn and the domain factory
 * builds the type from the names.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Employees;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static partial class EmployeeTypeSyncEvent
    {
        public sealed partial class Handler
        {
            /// <summary>
            /// Creates the type under the next id of its property with the cluster's alternate-names
            /// setting and queues it; nothing is saved here.
            /// </summary>
            private Result<EmployeeType, Error> Add(EmployeeTypeInfo typeInfo)
            {
                var preferences = _getClusterPreferences.GetData();
                // A failed preferences read stops before any id is drawn, and the Error converts
                // implicitly to the failed Result.
                if (preferences.IsFailure)
                    return preferences.Error;

                var employeeTypeId = _employeeTypeRepo.GetNextId(t => t.EmployeeTypeId, t => t.PropertyId == typeInfo.PropertyId);

                var employeeType = EmployeeType.Factory.Create(typeInfo.PropertyId, employeeTypeId, typeInfo.EmployeeTypeName,
                    typeInfo.EmployeeTypeNameAlternate, preferences.Value.UseAlternateNames);
                if (employeeType.IsFailure)
                    return employeeType.Error;

                // Only a successful Create reaches Add, so a rejected type is never queued.
                _employeeTypeRepo.Add(employeeType.Value);
                return employeeType.Value;
            }
        }
    }
}
