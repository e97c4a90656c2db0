/*
 * Links a position to an administrative unit within a property. It carries an active flag that
 * starts true and can be toggled. AdminUnit creates these links and switches them on and off.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.AdminUnits;

public class AdminUnitPosition : Entity
{
    public AdminUnitPosition(Id propertyId, Id adminUnitId, Id positionId)
    {
        PropertyId = propertyId;
        AdminUnitId = adminUnitId;
        PositionId = positionId;
    }

    public Id PropertyId { get; private set; }
    public Id AdminUnitId { get; private set; }
    public Id PositionId { get; private set; }
    public bool IsActive { get; private set; } = true;

    public void Deactivate()
    {
        IsActive = false;
    }

    public void Activate()
    {
        IsActive = true;
    }
}
