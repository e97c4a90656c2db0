using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public partial class AddAdminUnit
    {
        /// <summary>
        /// Checks the unit, creates it under the next id of its property, places it in the
        /// property's nested set and queues it in the repository; nothing is saved here.
        /// </summary>
        private Result<AdminUnit, Error> Add(AdminUnitInfo adminUnitInfo, bool isUseAlternateNames)
        {
            var canHandleResult = CanHandle(adminUnitInfo, isUseAlternateNames);
            if (canHandleResult.IsFailure) return canHandleResult.Error;

            var adminUnitId = _adminUnitRepo.GetNextId(a => a.AdminUnitId, a => a.PropertyId == adminUnitInfo.PropertyId);

            var adminUnitResult = AdminUnit.Factory.Create(adminUnitInfo.PropertyId, adminUnitId, adminUnitInfo.ParentAdminUnitId,
                adminUnitInfo.AdminUnitName, adminUnitInfo.IsActive, adminUnitInfo.AdminUnitNameAlternate,
                adminUnitInfo.UnitHeadPropertyId, adminUnitInfo.UnitHeadEmployeeNumber, adminUnitInfo.PositionIds, isUseAlternateNames);
            if (adminUnitResult.IsFailure) return adminUnitResult.Error;

            // The nested set is placed before the unit is added, so the shift does not count it.
            var nestedSetResult = RecalculateNestedSets(adminUnitResult.Value);
            if (nestedSetResult.IsFailure) return nestedSetResult.Error;

            _adminUnitRepo.Add(adminUnitResult.Value);
            return adminUnitResult.Value;
        }
    }
}
