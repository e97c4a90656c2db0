/*
 * Event that carries only the property id whose unit nested set needs rebuilding.
 */
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.AdminUnits.DomainEvent;

public class RebuildNestedSetForUpdate:IEvent
{
    public readonly Id PropertyId;

    public RebuildNestedSetForUpdate(Id propertyId)
    {
        PropertyId = propertyId;
    }
}
