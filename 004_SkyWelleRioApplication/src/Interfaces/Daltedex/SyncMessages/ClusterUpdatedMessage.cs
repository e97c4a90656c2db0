/*
 * Event payload for a cluster change with the same fields as ClusterInfo; it implements IEvent so
 * that HRProfileMessageHandler can cast it and dispatch it when DetailType is ClusterUpdated.
 */
using Sky.NetCore.Model.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;

public class ClusterUpdatedMessage : IEvent
{
    public string ClusterCode { get; set; } = null!;

    public string ClusterName { get; set; } = null!;

    public string? ClusterNameAlternate { get; set; }

    public string DefaultLanguageCode { get; set; } = null!;
    
    public string? AlternateLanguageCode { get; set; } = null!;

    public bool UseAlternateNames { get; set; }
}
