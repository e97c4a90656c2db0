/*
 * Adds an admin unit from a sync message. The nested-set left extent, right extent and level are
 * taken straight from the message rather than computed, so they must already fit the rest of the
 * property's tree.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static partial class AdminUnitSyncEvent
{
    public sealed partial class Handler
    {
        /// <summary>
        /// Checks the parent and head, creates the unit under the next id of its property with the
        /// nested-set extents the message gives, and queues it; nothing is saved here.
        /// </summary>
        private Result<AdminUnit, Error> AddAdminUnit(AdminUnitInfo adminUnitInfo, bool isUseAlternateNames)
        {
            var canHandleResult = CanHandle(adminUnitInfo, isUseAlternateNames);
            if (canHandleResult.IsFailure)
                return canHandleResult.Error;

            // The id is numbered only among units of the same property, through the filter passed
            // to GetNextId.
            var adminUnitId = _adminUnitRepo.GetNextId(a => a.AdminUnitId, a => a.PropertyId == adminUnitInfo.PropertyId);

            var adminUnit = AdminUnit.Factory.Create(adminUnitInfo.PropertyId, adminUnitId, adminUnitInfo.ParentAdminUnitId,
                adminUnitInfo.AdminUnitName, adminUnitInfo.IsActive, adminUnitInfo.AdminUnitNameAlternate,
                adminUnitInfo.UnitHeadPropertyId, adminUnitInfo.UnitHeadEmployeeNumber, adminUnitInfo.PositionIds, isUseAlternateNames);
            if (adminUnit.IsFailure)
                return adminUnit.Error;

            // The extents are set on the new unit before it is queued; if they are rejected, the
            // unit stays out of the repository.
            var nestedSetResult = adminUnit.Value.UpdateNestedSet(adminUnitInfo.LeftExtent, adminUnitInfo.RightExtent, adminUnitInfo.NodeLevel);
            if (nestedSetResult.IsFailure)
                return nestedSetResult.Error;

            _adminUnitRepo.Add(adminUnit.Value);
            return adminUnit.Value;
        }
    }
}
