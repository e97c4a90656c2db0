/*
 * Switches audit logging off or on and rebuilds triggers for named tables, with a message passed
 * back by ref.
 */
namespace Sky.NetCore.AuditLog;

public interface IAuditLogAdapter
{
    bool DisableAuditLog();

    bool EnableAuditLog();

    bool RebuildTriggers(List<string> tablesToRebuildTriggers, ref string exceptionMessage);
}
