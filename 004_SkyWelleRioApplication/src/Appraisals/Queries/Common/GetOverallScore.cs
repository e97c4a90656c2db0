/*
 * Turns an appraisal request's overall score into an OverallScore: a rating band (name, color,
 * fraction) picked from the property's overall ratings, plus a score string such as 3.5/5. The
 * band part is skipped when the property's mode is ScoreOnly, the score is null or no max score is
 * given. The string part runs on every call. The class holds no state, so one instance serves any
 * number of calls.
 */
namespace Sky.WelleRio.Application.Appraisals.Queries.Common;

using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;

public class GetOverallScore
{
    public GetOverallScore()
    {
    }

    public Result<OverallScore, Error> GetData(Property property, List<OverallRating> overallRatings,
                                                Score maxRatingScore, decimal? requestOverallScore, bool useAlternateNames)
    {

        var result = new OverallScore();

        // For decimal? the default literal is null, so a band is looked up only when a score
        // exists and the mode is not ScoreOnly.
        if (property.PropertyPreferences.OverallRatingModeId != OverallRatingMode.ScoreOnly
            && requestOverallScore != default)
        {
            // The score as a percent of the maximum; for example 3.5 out of 5 gives 70.
            decimal? range = (maxRatingScore != null) ? ((requestOverallScore / maxRatingScore) * 100) : null;

            // if range is not null then calculate the overall rating.
            if (range != null)
            {
                // getting the overall rating which matches the overall score.
                var overallRating = overallRatings.Where(x => x.PropertyId == property.PropertyId &&
                                                        x.OverallRatingLimit >= range).FirstOrDefault();

                // overallRatings is not sorted here, so the first entry for this property whose
                // limit is at least range wins, and the caller's order decides the band. With
                // limits 50, 80, 100 in that order, 70 picks 80. No match leaves name, color and
                // percentage null.
                if (overallRating != default)
                {
                    result.OverallRatingColor = overallRating.Color.HexCode;
                    // The alternate name is used only when it is asked for and is not blank.
                    result.OverallRatingName = (useAlternateNames && !string.IsNullOrWhiteSpace(overallRating.OverallRatingNameAlternate)) ? overallRating.OverallRatingNameAlternate : overallRating.OverallRatingName;
                    result.OverallRatingPercentage = requestOverallScore;

                    // The stored value is a fraction, not a percent. LabelOnly gives the band
                    // limit times 0.01 (a limit of 80 gives 0.8). Other modes give score over max
                    // (3.5 over 5 gives 0.7).
                    if (property.PropertyPreferences.OverallRatingModeId == OverallRatingMode.LabelOnly)
                        result.OverallRatingPercentage = (decimal)(overallRating.OverallRatingLimit * .01);
                    else if (maxRatingScore != null)
                        result.OverallRatingPercentage = requestOverallScore / maxRatingScore;
                }
            }
        }

        // Whole values print without decimals (4 gives 4/5). Other values are rounded to one
        // decimal away from zero, so 3.46 gives 3.5/5, and 3.96 rounds to 4.0, whose .0 is removed
        // to give 4/5. A null maxRatingScore leaves nothing after the slash.
        if (requestOverallScore == null)
            result.OverallScoreValue = null;
        else if (requestOverallScore == (int)requestOverallScore)
            result.OverallScoreValue = ((int)requestOverallScore) + "/" + maxRatingScore;
        else
        {
            decimal score = Math.Round(requestOverallScore.Value, 1, MidpointRounding.AwayFromZero);
            if (score.ToString().Contains(".0"))
                result.OverallScoreValue = score.ToString().Replace(".0", "") + "/" + maxRatingScore;
            else
                result.OverallScoreValue = score + "/" + maxRatingScore;
        }

        return result;
    }
}
