/*
 * Stores an Id in an int column through its Value and recreates the Id with Id.Of on reads.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Infrastructure.DatabaseConvention;

public class IdConverter : ValueConverter<Id, int>
{
    public IdConverter() : base(
        e => e.Value,
        value => Id.Of(value))
    { }
}
