/*
 * Event that carries the administrative unit whose addition needs a nested-set rebuild.
 */
using Sky.NetCore.Model.Interfaces;

namespace Sky.WelleRio.Domain.AdminUnits.DomainEvent;

public class RebuildNestedSetForAdd:IEvent
{
    public readonly AdminUnit AdminUnit;

    public RebuildNestedSetForAdd(AdminUnit adminUnit)
    {
        AdminUnit = adminUnit;
    }
}
