/*
 * Holds one table's name with its insert, update and delete trigger strings for audit logging.
 */
namespace Sky.NetCore.AuditLog;

public class AuditLogTableTrigger
{
    public string? TableName { get; set; } = null;

    public string? InsertTrigger { get; set; }

    public string? UpdateTrigger { get; set; }

    public string? DeleteTrigger { get; set; }
}
