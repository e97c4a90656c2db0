/*
 * Stores a Year in a short column through its Value and recreates it with Year.Of on reads.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Infrastructure.DatabaseConvention;

public class YearConverter : ValueConverter<Year, short>
{
    public YearConverter() : base(
        e => e.Value,
        value => Year.Of(value))
    { }
}
