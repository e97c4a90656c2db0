/*
 * Adds an employee type from a sync event. The cluster's alternate-names preference is read first
 * and then used for both the name check and the factory. The type is queued in the repository only
 * when the preference lookup, the check and the creation all succeed.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Employees;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static partial class EmployeeTypeAddedEvent
    {
        public sealed partial class Handler
        {
            /// <summary>
            /// Reads the cluster's alternate-names setting, checks the names, creates the type under
            /// the next id of its property and queues it; nothing is saved here.
            /// </summary>
            private Result<EmployeeType, Error> AddEmployeeType(EmployeeTypeInfo typeInfo)
            {
                // A failed preferences lookup is returned as the error before any name is checked.
                var preferences = _getClusterPreferences.GetData();
                if (preferences.IsFailure)
                    return preferences.Error;

                var isUseAlternateNames = preferences.Value.UseAlternateNames;

                var canHandleResult = CanHandle(typeInfo, isUseAlternateNames);
                if (canHandleResult.IsFailure)
                    return canHandleResult.Error;

                // The id is numbered only among types of the same property, through the filter
                // passed to GetNextId.
                var employeeTypeId = _employeeTypeRepo.GetNextId(t => t.EmployeeTypeId, t => t.PropertyId == typeInfo.PropertyId);

                var employeeType = EmployeeType.Factory.Create(typeInfo.PropertyId, employeeTypeId, typeInfo.EmployeeTypeName,
                    typeInfo.EmployeeTypeNameAlternate, isUseAlternateNames);
                if (employeeType.IsFailure)
                    return employeeType.Error;

                _employeeTypeRepo.Add(employeeType.Value);
                return employeeType.Value;
            }
        }
    }
}
