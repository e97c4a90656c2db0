/*
 * Inclusive range of calendar days with containment, intersection and adjacency checks. Create
 * rejects default dates and an end before the start, using the interval error defined on
 * DateTimePeriod.
 */
using System.Collections.Generic;
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;

namespace Sky.NetCore.Model.ValueObjects;

[Owned]
public class DatePeriod : ValueObject {
    public DateOnly StartDate { get; }
    public DateOnly EndDate { get; }

    private DatePeriod() { }

    private DatePeriod(DateOnly startDate, DateOnly endDate) {
        StartDate = startDate;
        EndDate = endDate;
    }

    /// <summary>
    /// Measured from midnight to midnight, so 1 to 3 January gives 2 days even though ContainsDate
    /// counts three days.
    /// </summary>
    public TimeSpan Duration() => EndDate.ToDateTime(new TimeOnly()) - StartDate.ToDateTime(new TimeOnly());

    public bool ContainsDate(DateOnly date) {
        if (date >= this.StartDate && date <= this.EndDate) return true;
        return false;
    }
    /// <summary>
    /// Extends the end day to 23:59:59, so any time on the last day up to that second is inside the
    /// period.
    /// </summary>
    public bool ContainsDate(DateTime date) {
        var startDate = StartDate.ToDateTime(new TimeOnly(0, 0, 0));
        var endDate = EndDate.ToDateTime(new TimeOnly(23, 59, 59));
        if (date >= startDate && date <= endDate) return true;
        return false;
    }

    /// <summary>
    /// Takes the later start and the earlier end; 1–10 January with 5–20 January gives 5–10
    /// January. Periods sharing one day give a one-day period, because equal bounds pass the check.
    /// </summary>
    public Result<DatePeriod> IntersectWith(DatePeriod other) {
        var newStart = this.StartDate > other.StartDate ? this.StartDate : other.StartDate;
        var newEnd = this.EndDate < other.EndDate ? this.EndDate : other.EndDate;

        if (newEnd < newStart) {
            return Result.Failure<DatePeriod>("No overlap between date periods.");
        }

        return new DatePeriod(newStart, newEnd);
    }

    /// <summary>
    /// True when a boundary date is shared, which under the inclusive ContainsDate means both
    /// periods contain that day.
    /// </summary>
    public bool IsAdjacentTo(DatePeriod other) {
        return this.EndDate == other.StartDate || this.StartDate == other.EndDate;
    }

    public override string ToString()
        => $"{StartDate} - {EndDate}";

    public static Result<DatePeriod, Error> Create(DateOnly startDate, DateOnly endDate) {
        // default(DateOnly) counts as missing, and a start equal to the end is allowed.
        if (startDate == new DateOnly()) return Error.ValueInvalid("StartDate");
        if (endDate == new DateOnly()) return Error.ValueInvalid("EndDate");
        if (endDate < startDate) return DateTimePeriod.DateIntervalInvalid("EndDate");
        return new DatePeriod(startDate, endDate);

    }

    protected override IEnumerable<IComparable> GetEqualityComponents() {
        yield return StartDate;
        yield return EndDate;
    }
}
