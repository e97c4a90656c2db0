using System;
using System.Text.Json.Serialization;

namespace Sky.NetCore.Exception
{
    /// <summary>
    /// Values start at 1, so the default 0 matches no member.
    /// </summary>
    public enum ErrorType
    {
        BUSINESS_RULE = 1,
        INTERNAL_SERVER_ERROR = 2
    }
}
