/*
 * Stores a rating-scale Score as its int Value and rebuilds it with Score.Of when read.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.WelleRio.Domain.RatingScales;

namespace Sky.WelleRio.Infrastructure.DatabaseConvention;

public class ScoreConverter : ValueConverter<Score, int>
{
    public ScoreConverter() : base(
        e => e.Value,
        value => Score.Of(value))
    { }
}
