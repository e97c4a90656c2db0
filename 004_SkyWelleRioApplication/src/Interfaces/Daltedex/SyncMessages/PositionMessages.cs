/*
 * Defines position events keyed by PropertyCode and PositionCode, with related grades and admin
 * units given as code lists; HRProfileMessageHandler picks a class by DetailType plus "Message".
 */
using Sky.NetCore.Model.Interfaces;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;

public class PositionActivatedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string PositionCode { get; set; } = null!;
}

public class PositionAddedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string PositionCode { get; set; } = null!;

    public string PositionName { get; set; } = null!;
    
    public string? PositionNameAlternate { get; set; }
    
    public List<string>? GradeCodes { get; set; }
    
    public List<string>? AdminUnitCodes { get; set; }

    /// <summary>
    /// Stays false when the payload omits it, and the updated form has no IsActive, so after
    /// adding, only the activated and deactivated forms carry a state change.
    /// </summary>
    public bool IsActive { get; set; } = false;
}

public class PositionDeactivatedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string PositionCode { get; set; } = null!;
}

public class PositionDeletedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string PositionCode { get; set; } = null!;
}

/// <summary>
/// The sync form carries admin unit codes but no grade codes.
/// </summary>
public class PositionSyncMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string PositionCode { get; set; } = null!;

    public string PositionName { get; set; } = null!;

    public string? PositionNameAlternate { get; set; }
    
    public List<string>? AdminUnitCodes { get; set; }
}

public class PositionUpdatedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string PositionCode { get; set; } = null!;

    public string PositionName { get; set; } = null!;

    public string? PositionNameAlternate { get; set; }
    
    public List<string>? GradeCodes { get; set; }
    
    public List<string>? AdminUnitCodes { get; set; }
}
