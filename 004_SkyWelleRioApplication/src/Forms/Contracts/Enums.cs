/*
 * Form enums. AppraisalTypes here holds only Managerial and Self, with values 1 and 4 as in
 * Appraisals.Contracts.
 */
using System.ComponentModel;

namespace Sky.WelleRio.Application.Forms.Contracts
{
    public enum AppraisalMethods
    {
        [Description("Essay")]
        Essay = 1,
        [Description("Competency")]
        Competency = 2,
    }

    public enum AppraisalTypes
    {
        [Description("Managerial")]
        Managerial = 1,
        [Description("Self")]
        Self = 4,
    }
}
