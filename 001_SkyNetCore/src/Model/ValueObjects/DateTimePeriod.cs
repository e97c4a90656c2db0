/*
 * Inclusive range of date-times that mirrors DatePeriod, using exact instants instead of whole
 * days. It also provides the DateIntervalInvalid error that both period types return when the end
 * precedes the start.
 */
using System.Collections.Generic;
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;

namespace Sky.NetCore.Model.ValueObjects;

[Owned]
public class DateTimePeriod : ValueObject {
    public DateTime StartDate { get; }
    public DateTime EndDate { get; }

    private DateTimePeriod() { }

    private DateTimePeriod(DateTime startDate, DateTime endDate) {
        StartDate = startDate;
        EndDate = endDate;
    }

    public bool ContainsDate(DateTime date) {
        if (date >= this.StartDate && date <= this.EndDate) return true;
        return false;
    }
    /// <summary>
    /// The date is taken as its midnight, so a period from 10:00 to 18:00 on that same day does not
    /// contain it.
    /// </summary>
    public bool ContainsDate(DateOnly date) {
        var newDate = date.ToDateTime(new TimeOnly(0, 0, 0));
        if (newDate >= this.StartDate && newDate <= this.EndDate) return true;
        return false;
    }

    public TimeSpan Duration() => EndDate - StartDate;

    /// <summary>
    /// Follows the same rule as DatePeriod, taking the later start and the earlier end. Periods
    /// touching at a single instant yield a zero-length period.
    /// </summary>
    public Result<DateTimePeriod> IntersectWith(DateTimePeriod other) {
        var newStart = this.StartDate > other.StartDate ? this.StartDate : other.StartDate;
        var newEnd = this.EndDate < other.EndDate ? this.EndDate : other.EndDate;

        if (newEnd < newStart) {
            return Result.Failure<DateTimePeriod>("No overlap between date periods.");
        }

        return new DateTimePeriod(newStart,newEnd);
    }

    /// <summary>
    /// Compares instants exactly, so even a one-tick gap means the periods are not adjacent.
    /// </summary>
    public bool IsAdjacentTo(DateTimePeriod other) {
        return this.EndDate == other.StartDate || this.StartDate == other.EndDate;
    }

    public override string ToString()
        => $"{StartDate} - {EndDate}";

    public static Result<DateTimePeriod, Error> Create(DateTime startDate, DateTime endDate) {
        // default(DateTime) is treated as missing. DateTime comparison ignores Kind, so local and
        // UTC values are compared as raw ticks.
        if (startDate == new DateTime()) return Error.ValueInvalid("StartDate");
        if (endDate == new DateTime()) return Error.ValueInvalid("EndDate");
        if (endDate < startDate) return DateIntervalInvalid("EndDate");
        return new DateTimePeriod(startDate, endDate);

    }
    public static Error DateIntervalInvalid(string name)  => new($"{name}", "End date must be greater than or equal to start date");

    protected override IEnumerable<IComparable> GetEqualityComponents() {
        yield return StartDate;
        yield return EndDate;
    }
}
