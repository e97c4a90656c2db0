/*
 * Writes Password.Value unchanged into a string column and rebuilds the Password through
 * Password.Of on reads.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Infrastructure.DatabaseConvention;

public class PasswordConverter : ValueConverter<Password, string>
{
    public PasswordConverter() : base(
        e => e.Value,
        value => Password.Of(value))
    { }
}
