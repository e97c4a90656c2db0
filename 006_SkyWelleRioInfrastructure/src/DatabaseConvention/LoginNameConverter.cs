/*
 * Persists a LoginName as its Value string and rebuilds it with LoginName.Of on every read.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Infrastructure.DatabaseConvention;

public class LoginNameConverter : ValueConverter<LoginName, string>
{
    public LoginNameConverter() : base(
        e => e.Value,
        value => LoginName.Of(value))
    { }
}
