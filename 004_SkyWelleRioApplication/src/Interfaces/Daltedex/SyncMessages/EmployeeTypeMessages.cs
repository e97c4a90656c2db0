/*
 * Defines employee type events keyed by PropertyCode and EmployeeTypeCode; HRProfileMessageHandler
 * selects a class here when DetailType plus "Message" matches its name.
 */
using Sky.NetCore.Model.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;

public class EmployeeTypeAddedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string EmployeeTypeCode { get; set; } = null!;

    public string EmployeeTypeName { get; set; } = null!;
    
    /// <summary>
    /// Declared non-nullable, unlike the nullable alternate name in EmployeeTypeInfo, but a JSON
    /// null still leaves it null because annotations are not enforced at runtime.
    /// </summary>
    public string EmployeeTypeNameAlternate { get; set; } = null!;
}

/// <summary>
/// Deletion carries only the key, so the type must be found by PropertyCode and EmployeeTypeCode
/// alone.
/// </summary>
public class EmployeeTypeDeletedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string EmployeeTypeCode { get; set; } = null!;
}

public class EmployeeTypeSyncMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string EmployeeTypeCode { get; set; } = null!;

    public string EmployeeTypeName { get; set; } = null!;

    public string EmployeeTypeNameAlternate { get; set; } = null!;
}

public class EmployeeTypeUpdatedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string EmployeeTypeCode { get; set; } = null!;

    public string EmployeeTypeName { get; set; } = null!;

    public string EmployeeTypeNameAlternate { get; set; } = null!;
}
