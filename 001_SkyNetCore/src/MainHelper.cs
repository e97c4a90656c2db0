namespace Sky.NetCore;

public static class MainHelper
{
    /// <summary>
    /// Quotes a value as an SQL text literal ('...' with each ' doubled); null or blank gives ''.
    /// </summary>
    public static string QTS(string value)
    {
        if (string.IsNullOrWhiteSpace(value)) return "''";
        return "'" + value.Replace("'", "''") + "'";
    }
}
