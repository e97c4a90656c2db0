/*
 * Persists a FileName as its Value string; loaded strings are turned back into FileName through
 * FileName.Of.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Infrastructure.DatabaseConvention;

public class FileNameConverter : ValueConverter<FileName, string>
{
    public FileNameConverter() : base(
        e => e.Value,
        value => FileName.Of(value))
    { }
}
