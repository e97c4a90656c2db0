/*
 * Mark the start and end of a sync, optionally scoped by a PropertyCode that may be null.
 */
using Sky.NetCore.Model.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;

public class SyncEndedMessage : IEvent
{
    public string? PropertyCode { get; set; }
}

public class SyncStartedMessage : IEvent
{
    public string? PropertyCode { get; set; }
}
