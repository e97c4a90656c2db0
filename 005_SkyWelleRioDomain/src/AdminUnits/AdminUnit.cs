/*
 * Models an administrative unit inside a property as an aggregate: its name and optional alternate
 * name, parent unit, active flag, nested-set placement, unit head, sync state and a list of
 * attached positions. Factory.Create and UpdateMainInfo validate the main name and, when alternate
 * names are in use, the alternate name before touching any state, and report problems as an Error
 * result. The positions list is private and changes only through this class's methods, which match
 * entries by PositionId. Deactivate cascades to every attached position, while Activate does not.
 */
using System.ComponentModel.DataAnnotations;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using Error = Sky.NetCore.Exception.Error;

namespace Sky.WelleRio.Domain.AdminUnits;

public class AdminUnit : AggregateRoot
{
    /// <summary>
    /// Leaves ParentAdminUnitId null and starts with no positions, so the resulting unit has no
    /// parent.
    /// </summary>
    private AdminUnit(Id propertyId, Id adminUnitId, string adminUnitName)
    {
        PropertyId = propertyId;
        AdminUnitId = adminUnitId;
        AdminUnitName = adminUnitName;
    }

    /// <summary>
    /// Does no validation of the name. Factory.Create runs its checks before calling this
    /// constructor.
    /// </summary>
    public AdminUnit(Id propertyId, Id adminUnitId, Id parentAdminUnitId, string adminUnitName)
    {
        PropertyId = propertyId;
        AdminUnitId = adminUnitId;
        ParentAdminUnitId = parentAdminUnitId;
        AdminUnitName = adminUnitName;
    }

    public Id PropertyId { get; private set; }
    public Id AdminUnitId { get; private set; }

    [MaxLength(50)] public string AdminUnitName { get; private set; } = null!;
    [MaxLength(50)] public string? AdminUnitNameAlternate { get; private set; }

    public Id? ParentAdminUnitId { get; private set; }
    public bool IsActive { get; private set; } = true;
    public NestedSet? NestedSet { get; private set; }

    public Id? AdminUnitHeadPropertyId { get; private set; }
    [MaxLength(6)] public string? AdminUnitHeadNumber { get; private set; }
    public Id? SyncStateId { get; private set; }

    /// <summary>
    /// Holds at most one entry per PositionId, because AddPosition skips duplicates.
    /// </summary>
    private readonly List<AdminUnitPosition> _adminUnitPositions = new();

    /// <summary>
    /// ToList hands out a fresh copy on every read, so callers cannot add or remove positions
    /// behind the aggregate's back.
    /// </summary>
    public virtual IReadOnlyList<AdminUnitPosition> AdminUnitPositions => _adminUnitPositions.ToList();

    public Result<bool, Error> UpdateMainInfo(
        Id? parentAdminUnitId,
        string adminUnitName,
        string? adminUnitNameAlternate,
        bool isActive,
        Id? adminUnitHeadPropertyId,
        string? adminUnitHeadNumber,
        bool isUseAlternateNames)
    {
        // The name is only checked for blank text. It is stored untrimmed, unlike the alternate
        // name.
        if (string.IsNullOrWhiteSpace(adminUnitName))
            return Error.ValueRequired(nameof(AdminUnitName), nameof(AdminUnitName));

        if (isUseAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(adminUnitNameAlternate))
                return Error.ValueRequired(nameof(AdminUnitNameAlternate),
                    nameof(AdminUnitNameAlternate));
        }

        // Nothing is assigned until both checks pass, so a failed update leaves the unit
        // unchanged.
        IsActive = isActive;
        ParentAdminUnitId = parentAdminUnitId;

        AdminUnitName = adminUnitName;
        // Blank input becomes null and other text is trimmed, so "  " is stored as null and "
        // North " as "North". A non-blank alternate is kept even when isUseAlternateNames is
        // false.
        AdminUnitNameAlternate = string.IsNullOrWhiteSpace(adminUnitNameAlternate)
            ? null
            : adminUnitNameAlternate.Trim();
        AdminUnitHeadPropertyId = adminUnitHeadPropertyId;
        // The head number is not validated here, whereas UpdateUnitHead requires it.
        AdminUnitHeadNumber = adminUnitHeadNumber;
        return true;
    }

    public Result<bool, Error> UpdateUnitHead(Id adminUnitHeadPropertyId,
        string adminUnitHeadNumber)
    {
        if (string.IsNullOrWhiteSpace(adminUnitHeadNumber))
            return Error.ValueRequired(nameof(AdminUnitHeadNumber),
                nameof(AdminUnitHeadNumber));

        AdminUnitHeadPropertyId = adminUnitHeadPropertyId;
        AdminUnitHeadNumber = adminUnitHeadNumber;
        return true;
    }

    public void ClearPositions()
    {
        _adminUnitPositions.Clear();
    }

    public void Activate()
    {
        // Only the unit itself is reactivated. Positions switched off by Deactivate stay inactive
        // until ActivatePosition is called for each one.
        IsActive = true;
    }

    public void Deactivate()
    {
        IsActive = false;
        foreach (var item in _adminUnitPositions)
        {
            item.Deactivate();
        }
    }

    public void AddPosition(Id positionId)
    {
        // A repeated PositionId is silently ignored. A new position takes this unit's PropertyId
        // and AdminUnitId.
        var exist = _adminUnitPositions.Any(f => f.PositionId == positionId);
        if (exist)
            return;
        _adminUnitPositions.Add(new AdminUnitPosition(this.PropertyId, this.AdminUnitId, positionId));
    }

    public void ActivatePosition(Id positionId)
    {
        var item = _adminUnitPositions.FirstOrDefault(f => f.PositionId == positionId);
        // An unknown positionId is a no-op rather than an error, which also holds for
        // DeactivatePosition and DeletePosition.
        if (item == null) return;

        item.Activate();
    }

    public void DeactivatePosition(Id positionId)
    {
        var item = _adminUnitPositions.FirstOrDefault(f => f.PositionId == positionId);
        if (item == null) return;

        item.Deactivate();
    }

    public void DeletePosition(Id positionId)
    {
        var item = _adminUnitPositions.FirstOrDefault(f => f.PositionId == positionId);
        if(item != null)
            _adminUnitPositions.Remove(item);
    }

    public Result<bool, Error> UpdateNestedSet(int leftExtent, int rightExtent, int nodeLevel)
    {
        // Range checks on the extents and level are left to NestedSet.Create. On failure its Error
        // is returned and the current NestedSet is kept.
        var result = Sky.NetCore.Model.ValueObjects.NestedSet.Create(leftExtent, rightExtent, nodeLevel);
        if (result.IsFailure) return result.Error;

        NestedSet = result.Value;
        return true;
    }

    public void StartSync()
    {
        SyncStateId = SyncState.Pending;
    }

    public void SetSynced()
    {
        SyncStateId = SyncState.Synced;
    }

    public static class Factory
    {
        public static Result<AdminUnit, Error> Create(
            Id propertyId,
            Id adminUnitId,
            Id parentAdminUnitId,
            string adminUnitName,
            bool isActive,
            string? adminUnitNameAlternate,
            Id? adminUnitHeadPropertyId,
            string? adminUnitHeadNumber,
            List<Id>? positionIds, bool isUseAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(adminUnitName))
                return Error.ValueRequired(nameof(adminUnitName), nameof(adminUnitName));

            if (isUseAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(adminUnitNameAlternate))
                    return Error.ValueRequired(nameof(adminUnitNameAlternate),
                        nameof(adminUnitNameAlternate));
            }

            var newItem = new AdminUnit(propertyId, adminUnitId, parentAdminUnitId, adminUnitName);

            // The alternate name is stored only when alternate names are in use, unlike
            // UpdateMainInfo, which stores any non-blank alternate.
            if (isUseAlternateNames)
                newItem.AdminUnitNameAlternate = string.IsNullOrWhiteSpace(adminUnitNameAlternate)
                    ? null
                    : adminUnitNameAlternate.Trim();
            newItem.AdminUnitHeadPropertyId = adminUnitHeadPropertyId;
            newItem.AdminUnitHeadNumber = adminUnitHeadNumber;
            newItem.IsActive = isActive;

            // A null or empty list leaves the unit with no positions. Duplicate ids in the list
            // collapse into one entry through AddPosition.
            if(positionIds!=null && positionIds.Count>0)
                foreach (var item in positionIds)
                {
                    newItem.AddPosition(item);
                }
            return newItem;
        }
    }
}
