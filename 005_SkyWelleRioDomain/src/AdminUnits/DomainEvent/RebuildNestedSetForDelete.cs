/*
 * Event that carries the administrative unit whose deletion needs a nested-set rebuild.
 */
using Sky.NetCore.Model.Interfaces;

namespace Sky.WelleRio.Domain.AdminUnits.DomainEvent;

public class RebuildNestedSetForDelete: IEvent
{
    public readonly AdminUnit AdminUnit;

    public RebuildNestedSetForDelete(AdminUnit adminUnit)
    {
        AdminUnit = adminUnit;
    }
}
