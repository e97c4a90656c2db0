/*
 * Ways to weigh competencies, each with a Description label, numbered 1 and 2.
 */
using System.ComponentModel;

namespace Sky.WelleRio.Application.Competencies.Contracts
{
    public enum WeighingMethods
    {
        [Description("Weight")]
        Weight = 1,

        [Description("Share")]
        Share = 2,
    }
}
