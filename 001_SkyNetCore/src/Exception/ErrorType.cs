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
        INTERNAL_SERVER_ERROR = 2,
        /// <summary>
        /// A value the client sent cannot be bound; a business-rule (client) error.
        /// </summary>
        Value = BUSINESS_RULE,
        /// <summary>
        /// An outside service could not be reached; an internal server error.
        /// </summary>
        ServiceError = INTERNAL_SERVER_ERROR
    }
}
