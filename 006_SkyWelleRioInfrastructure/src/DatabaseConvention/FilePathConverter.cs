/*
 * Persists a FilePath as its Value string; loaded strings are turned back into FilePath through
 * FilePath.Of.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Infrastructure.DatabaseConvention;

public class FilePathConverter : ValueConverter<FilePath, string>
{
    public FilePathConverter() : base(
        e => e.Value,
        value => FilePath.Of(value))
    { }
}
