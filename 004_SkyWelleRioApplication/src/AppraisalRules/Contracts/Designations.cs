/*
 * Enum of designations with a readable Description, holding one member numbered 1.
 */
using System.ComponentModel;

namespace Sky.WelleRio.Application.AppraisalRules.Contracts
{
    public enum Designations
    {
        [Description("Administration Head")]
        AdminUnitHead = 1,
    }
}
