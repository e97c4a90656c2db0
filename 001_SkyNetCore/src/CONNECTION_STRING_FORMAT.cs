/*
 * Tells apart Entity Framework model-first (1) and code-first (2) connection-string formats.
 */
namespace Sky.NetCore;

public enum CONNECTION_STRING_FORMAT
{
    EF_MODEL_FIRST = 1,
    EF_CODE_FIRST = 2
}
