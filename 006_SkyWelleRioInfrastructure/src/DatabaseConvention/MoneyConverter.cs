/*
 * Stores Money as its decimal Value; each value read from the column passes through Money.Of.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Infrastructure.DatabaseConvention;

public class MoneyConverter : ValueConverter<Money, decimal>
{
    public MoneyConverter() : base(
        e => e.Value,
        value => Money.Of(value))
    { }
}
