/*
 * Enumeration of the three trigger events, INSERT, UPDATE and DELETE, with ids 1 to 3, used as the
 * triggerActions list when a database adapter adds a trigger. It supplies no resource manager:
 * GetResourceManager returns null.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.Resources;

namespace Sky.NetCore.AuditLog;

public class TriggerAction : Enumeration
{
    public static readonly TriggerAction INSERT = new TriggerAction(Id.Of(1), "INSERT");
    public static readonly TriggerAction UPDATE = new TriggerAction(Id.Of(2), "UPDATE");
    public static readonly TriggerAction DELETE = new TriggerAction(Id.Of(3), "DELETE");
    public TriggerAction(Id id, string name) : base(id, name)
    {
    }

    public override ResourceManager GetResourceManager()
    {
        return null!;
    }
}
