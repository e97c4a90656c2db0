/*
 * Modes for showing an overall rating and the rating scale types, each member labelled by
 * Description.
 */
using System.ComponentModel;

namespace Sky.WelleRio.Application.OverallRatings.Contracts
{
    public enum OverallRatingModes
    {
        [Description("Score Only")]
        ScoreOnly = 1,
        [Description("Score and Label")]
        ScoreAndLabel = 2,
        [Description("Label Only")]
        LabelOnly = 3,
    }

    public enum RatingScaleTypes
    {
        [Description("Likert Scale")]
        Likert = 1,
        [Description("Numeric Scale")]
        Numeric = 2,
    }
}
