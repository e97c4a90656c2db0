/*
 * Stores a Percentage as its decimal Value, so the column holds exactly that number; reads go
 * through Percentage.Of.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Infrastructure.DatabaseConvention;

public class PercentageConverter : ValueConverter<Percentage, decimal>
{
    public PercentageConverter() : base(
        e => e.Value,
        value => Percentage.Of(value))
    { }
}
