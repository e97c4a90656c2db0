/*
 * Appraisal methods for questions, holding Essay only, with value 1.
 */
using System.ComponentModel;

namespace Sky.WelleRio.Application.Questions.Contracts
{
    public enum AppraisalMethods
    {
        [Description("Essay")]
        Essay = 1,
    }
}
