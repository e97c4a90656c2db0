/*
 * Maps a Color value object to its HexCode string column and rebuilds it through Color.Of when
 * read.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Infrastructure.DatabaseConvention;

public class ColorConverter : ValueConverter<Color, string>
{
    public ColorConverter() : base(
        e => e.HexCode,
        value => Color.Of(value))
    { }
}
