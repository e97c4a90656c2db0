/*
 * Persists an Email as its Value string and rebuilds it with Email.Of whenever rows are read.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Infrastructure.DatabaseConvention;

public class EmailConverter : ValueConverter<Email, string>
{
    public EmailConverter() : base(
        e => e.Value,
        value => Email.Of(value))
    { }
}
