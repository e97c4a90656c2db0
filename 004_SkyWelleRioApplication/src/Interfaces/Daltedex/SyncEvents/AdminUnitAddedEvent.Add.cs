/*
 * Adds an admin unit from a sync event. The cluster preferences decide whether alternate names are
 * in play, and that one setting then drives both the checks and the factory. Each step returns its
 * failure at once, and the unit is queued only when every step succeeds.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static partial class AdminUnitAddedEvent
{
    public sealed partial class Handler
    {
        /// <summary>
        /// Reads the cluster's alternate-names setting, checks the unit, creates it under the next
        /// id of its property, places it in the nested set and queues it; nothing is saved here.
        /// </summary>
        private Result<Domain.AdminUnits.AdminUnit, Error> Add(AdminUnitInfo adminUnitInfo)
        {
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure) return clusterPreferences.Error;
            var isUseAlternateNames = clusterPreferences.Value.UseAlternateNames;

            var canHandleResult = CanHandle(adminUnitInfo, isUseAlternateNames);
            if (canHandleResult.IsFailure) return canHandleResult.Error;

            // The id is numbered only among units of the same property, through the filter passed
            // to GetNextId.
            var adminUnitId = _adminUnitRepo.GetNextId(a => a.AdminUnitId, a => a.PropertyId == adminUnitInfo.PropertyId);

            var adminUnitResult = Domain.AdminUnits.AdminUnit.Factory.Create(adminUnitInfo.PropertyId, adminUnitId, adminUnitInfo.ParentAdminUnitId,
                adminUnitInfo.AdminUnitName, adminUnitInfo.IsActive, adminUnitInfo.AdminUnitNameAlternate,
                adminUnitInfo.UnitHeadPropertyId, adminUnitInfo.UnitHeadEmployeeNumber, adminUnitInfo.PositionIds, isUseAlternateNames);
            if (adminUnitResult.IsFailure) return adminUnitResult.Error;

            // Nested-set placement runs before the unit is added to the repository; a failure here
            // leaves the new unit unqueued.
            var nestedSetResult = RecalculateNestedSets(adminUnitResult.Value);
            if (nestedSetResult.IsFailure) return nestedSetResult.Error;

            _adminUnitRepo.Add(adminUnitResult.Value);
            return adminUnitResult.Value;
        }
    }
}
