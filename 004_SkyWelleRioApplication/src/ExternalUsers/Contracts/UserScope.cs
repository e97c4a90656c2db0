/*
 * Scope of an external user, each value with a Description label and an upper-case StringValue
 * code.
 */
using Sky.NetCore.Attributes;
using System.ComponentModel;
using System.Text.Json.Serialization;

namespace Sky.WelleRio.Application.ExternalUsers.Contracts
{
    public enum UserScope
    {
        [Description("Cluster")]
        [StringValue("CLUSTER")]
        CLuster = 1,

        [Description("Property")]
        [StringValue("PROPERTY")]
        Property = 2
    }
}
