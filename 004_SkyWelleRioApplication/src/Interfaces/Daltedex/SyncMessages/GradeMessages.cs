/*
 * Defines grade events keyed by PropertyCode and GradeCode, where GradeInfo uses a property Id;
 * the related positions travel as a list of position codes instead of Ids.
 */
using Sky.NetCore.Model.Interfaces;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;

public class GradeAddedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string GradeCode { get; set; } = null!;

    public string GradeName { get; set; } = null!;
    
    public string? GradeNameAlternate { get; set; }
    
    /// <summary>
    /// Null and an empty list stay distinct after deserialization, and nothing here says which one
    /// means that no positions are linked.
    /// </summary>
    public List<string>? PositionCodes { get; set; }
}

public class GradeDeletedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string GradeCode { get; set; } = null!;
}

public class GradeSyncMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string GradeCode { get; set; } = null!;

    public string GradeName { get; set; } = null!;
    
    /// <summary>
    /// Only the sync form declares the alternate name non-nullable.
    /// </summary>
    public string GradeNameAlternate { get; set; } = null!;

    public List<string>? PositionCodes { get; set; }
}

public class GradeUpdatedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string GradeCode { get; set; } = null!;

    public string GradeName { get; set; } = null!;

    public string? GradeNameAlternate { get; set; }
    
    public List<string>? PositionCodes { get; set; }
}
