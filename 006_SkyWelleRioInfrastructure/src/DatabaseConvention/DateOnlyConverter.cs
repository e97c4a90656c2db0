/*
 * Stores a DateOnly as a DateTime at midnight; reading back keeps only the date part and drops any
 * time.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Sky.WelleRio.Infrastructure.DatabaseConvention;

public class DateOnlyConverter : ValueConverter<DateOnly, DateTime>
{
    public DateOnlyConverter() : base(
        dateOnly => dateOnly.ToDateTime(TimeOnly.MinValue),
        dateTime => DateOnly.FromDateTime(dateTime)) { }
}
