/*
 * Defines the event payloads for admin unit levels and admin units. Each is an IEvent with public
 * setters, so Newtonsoft.Json can fill it. HRProfileMessageHandler chooses the class whose name
 * equals the incoming DetailType plus "Message", which makes these class names the routing keys.
 * Units and levels are addressed only by string codes and level numbers scoped by PropertyCode,
 * never by Id. The added and updated forms carry the editable fields, while the deleted, activated
 * and deactivated forms carry only the key.
 */
using Sky.NetCore.Model.Interfaces;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;

public class AdminUnitLevelAddedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    /// <summary>
    /// A plain int with no range check; together with PropertyCode it is the only key a level
    /// message carries.
    /// </summary>
    public int LevelNumber { get; set; }

    public string LevelName { get; set; } = null!;

    public string? LevelNameAlternate { get; set; }
}

/// <summary>
/// Carries only the key, so the level must be found by PropertyCode and LevelNumber alone.
/// </summary>
public class AdminUnitLevelDeletedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public int LevelNumber { get; set; }
}

public class AdminUnitLevelSyncMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public int LevelNumber { get; set; }

    public string LevelName { get; set; } = null!;

    /// <summary>
    /// Unlike the added and updated forms, the sync form declares the alternate name non-nullable,
    /// but a JSON null still leaves it null because nullable annotations are not enforced at
    /// runtime.
    /// </summary>
    public string LevelNameAlternate { get; set; } = null!;
}

public class AdminUnitLevelUpdatedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public int LevelNumber { get; set; }

    public string LevelName { get; set; } = null!;

    public string? LevelNameAlternate { get; set; }
}

public class AdminUnitActivatedMessage : IEvent
{
    /// <summary>
    /// Both keys are declared nullable, so a payload that lacks them deserializes with null codes
    /// despite the null! initializers.
    /// </summary>
    public string? PropertyCode { get; set; } = null!;

    public string? AdminUnitCode { get; set; } = null!;
}

public class AdminUnitAddedMessage : IEvent
{
    public string? PropertyCode { get; set; } = null!;

    public string AdminUnitCode { get; set; } = null!;

    public string AdminUnitName { get; set; } = null!;
    
    public string? ParentAdminUnitCode { get; set; }

    /// <summary>
    /// An int with no check against any LevelNumber carried by the level messages.
    /// </summary>
    public int UnitLevel { get; set; }

    public string? AdminUnitNameAlternate { get; set; }

    public string? UnitHeadPropertyCode { get; set; }

    /// <summary>
    /// The unit head is named by its own property code and employee number pair, which is separate
    /// from the unit's PropertyCode.
    /// </summary>
    public string? UnitHeadEmployeeNumber { get; set; }

    public List<string>? PositionCodes { get; set; }

    /// <summary>
    /// Only the added form has IsActive; the updated form lacks it, so after adding, the activated
    /// and deactivated messages are the only payloads here that carry a state change.
    /// </summary>
    public bool IsActive { get; set; }
}

public class AdminUnitDeactivatedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string AdminUnitCode { get; set; } = null!;
}

public class AdminUnitDeletedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string AdminUnitCode { get; set; } = null!;
}

/// <summary>
/// Carries the unit key plus the head pair, and both head fields are nullable, so a payload may
/// name no head.
/// </summary>
public class AdminUnitHeadSyncMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string AdminUnitCode { get; set; } = null!;
    
    public string? UnitHeadPropertyCode { get; set; } = null!;

    public string? UnitHeadEmployeeNumber { get; set; } = null!;
}

public class AdminUnitSyncMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string AdminUnitCode { get; set; } = null!;

    public string AdminUnitName { get; set; } = null!;
    
    public string? AdminUnitNameAlternate { get; set; } = null!;
    
    public string? ParentAdminUnitCode { get; set; }

    public int UnitLevel { get; set; }
    
    /// <summary>
    /// LeftExtent and RightExtent are plain ints that appear only on this sync form, and nothing
    /// here checks that left is below right.
    /// </summary>
    public int LeftExtent { get; set; }

    public int RightExtent { get; set; }
}

/// <summary>
/// Has the same fields as AdminUnitAddedMessage except IsActive, so this payload cannot change the
/// active flag.
/// </summary>
public class AdminUnitUpdatedMessage : IEvent
{
    public string? PropertyCode { get; set; } = null!;

    public string AdminUnitCode { get; set; } = null!;

    public string AdminUnitName { get; set; } = null!;

    public string? ParentAdminUnitCode { get; set; }

    public int UnitLevel { get; set; }

    public string? AdminUnitNameAlternate { get; set; }
    
    public string? UnitHeadPropertyCode { get; set; }

    public string? UnitHeadEmployeeNumber { get; set; }

    public List<string>? PositionCodes { get; set; }
}
