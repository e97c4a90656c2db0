/*
 * Enums for appraisals, where each label comes from either a StringValue code or a Description
 * text, read by attribute.
 */
using Sky.NetCore.Attributes;
using System.ComponentModel;

namespace Sky.WelleRio.Application.Appraisals.Contracts
{
    /// <summary>
    /// Members are numbered 1, 2, 4 and 5, each with an upper-case StringValue code, and no member
    /// takes the value 3.
    /// </summary>
    public enum AppraisalState
    {
        [StringValue("ASSIGNED")]
        Assigned = 1,

        [StringValue("ASSESSED")]
        Assessed = 2,

        [StringValue("ACCEPTED")]
        Accepted = 4,

        [StringValue("POSTED")]
        Posted = 5
    }

    /// <summary>
    /// Posted keeps the value 5 that AppraisalState.Posted also uses. The other members are 6 and
    /// 8, and their labels sit in Description, not StringValue.
    /// </summary>
    public enum AppraisalFinalState
    {
        [Description("POSTED")]
        Posted = 5,

        [Description("CANCELED")]
        Canceled = 6,

        [Description("DISCARDED")]
        Discarded = 8,
    }


    public enum TaskState
    {
        Overdue = 1
    }

    /// <summary>
    /// Same names and values as CompetencyRules.Contracts.PositionStates.
    /// </summary>
    public enum PositionStates
    {
        Probation = 1,
        InCharge = 2,
        Permanent = 3,
    }

    /// <summary>
    /// Managerial and Self share the values 1 and 4 with Forms.Contracts.AppraisalTypes.
    /// </summary>
    public enum AppraisalTypes
    {
        [Description("Managerial")]
        Managerial = 1,
        [Description("Peers")]
        Peers = 2,
        [Description("Subordinate")]
        Subordinate = 3,
        [Description("Self")]
        Self = 4,
    }

    public enum UserTypes
    {
        Admin = 1,
        Employee = 2,
    }

    public enum RequestAction
    {
        [Description("Cancel")]
        Cancel = 1,
        [Description("Cancel Remaining")]
        CancelRemaining = 2,
        [Description("Accept")]
        Accept = 3,
    }

    public enum RequestState
    {
        [Description("Pending")]
        Pending = 1,
        [Description("Completed")]
        Completed = 2,
    }

    public enum AppraisalAction
    {
        [Description("View")]
        View = 1,
        [Description("Start")]
        Start = 2,
        [Description("Continue")]
        Continue = 3,
        [Description("Submit")]
        Submit = 4,
        [Description("Reassign")]
        Reassign = 5
    }
}
