/*
 * Stores a TreeItemLevel in a short column through its Value; reads rebuild it with
 * TreeItemLevel.Of.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Infrastructure.DatabaseConvention;

public class TreeItemLevelConverter : ValueConverter<TreeItemLevel, short>
{
    public TreeItemLevelConverter() : base(
        e => e.Value,
        value => TreeItemLevel.Of(value))
    { }
}
