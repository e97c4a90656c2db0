/*
 * Defines property events keyed only by PropertyCode, which HRProfileMessageHandler selects by
 * matching DetailType plus "Message" to the class name.
 */
using Sky.NetCore.Model.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;

public class PropertyAddedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string PropertyName { get; set; } = null!;
    
    /// <summary>
    /// The added form has no time zone, while the sync and updated forms declare TimeZoneID
    /// non-nullable, which nothing enforces after deserialization.
    /// </summary>
    public string? PropertyNameAlternate { get; set; }
}

public class PropertyDeletedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;
}

public class PropertySyncMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;
    
    public string PropertyName { get; set; } = null!;
    
    public string PropertyNameAlternate { get; set; } = null!;
    
    public string TimeZoneID { get; set; } = null!;
}

public class PropertyUpdatedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;
    
    public string PropertyName { get; set; } = null!;
    
    public string? PropertyNameAlternate { get; set; }
    
    public string TimeZoneID { get; set; } = null!;
}
