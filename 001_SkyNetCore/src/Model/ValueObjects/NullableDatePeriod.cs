/*
 * Models a date range with a required start and an optional end, where a null end means
 * open-ended. Create validates the bounds, and the query methods treat a missing end as reaching
 * forward without limit when testing dates or intersecting two periods.
 */
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;
using System;
using System.Collections.Generic;

namespace Sky.NetCore.Model.ValueObjects
{
    [Owned]
    public class NullableDatePeriod : ValueObject
    {
        private NullableDatePeriod()
        {
        }

        private NullableDatePeriod(
            DateOnly startDate,
            DateOnly? endDate)
        {
            StartDate = startDate;
            EndDate = endDate;
        }

        public DateOnly StartDate { get; }
        public DateOnly? EndDate { get; }

        public TimeSpan? Duration()
        {
            // Open-ended periods give null; otherwise it is end minus start, both at midnight, so
            // 1 to 3 March gives two days.
            return EndDate.HasValue ? EndDate.Value.ToDateTime(TimeOnly.MinValue) - StartDate.ToDateTime(TimeOnly.MinValue) : default;
        }

        public bool ContainsDate(DateOnly date)
        {
            // && binds tighter than ||: an open period contains every date from the start on, and
            // a closed one includes both bounds.
            return date >= StartDate && EndDate == null || date >= StartDate && date <= EndDate;
        }

        public bool ContainsDate(DateTime date)
        {
            var start = StartDate.ToDateTime(new TimeOnly(00, 00, 00));

            if (date >= start && EndDate == null)
                return true;

            if (EndDate != null)
            {
                // The end day counts up to 23:59:59, so a DateTime at noon on the end date is
                // inside the period.
                var end = EndDate.Value.ToDateTime(new TimeOnly(23, 59, 59));
                if (date >= start && date <= end)
                    return true;
            }

            return false;
        }

        public Result<NullableDatePeriod> IntersectWith(NullableDatePeriod other)
        {
            // The later start and the earlier end bound the overlap; e.g. 1–10 May intersected
            // with an open period from 5 May gives 5–10 May.
            var lowerLimit = StartDate > other.StartDate ? StartDate : other.StartDate;
            DateOnly? upperLimit = default;

            if (EndDate != null && other.EndDate != null)
                upperLimit = EndDate < other.EndDate ? EndDate : other.EndDate;

            if (EndDate == null && other.EndDate != null)
                upperLimit = other.EndDate;

            if (EndDate != null && other.EndDate == null)
                upperLimit = EndDate;

            // When neither period has an end an overlap always exists, so only a bounded upper
            // limit can fail here.
            if (upperLimit != null && upperLimit < lowerLimit)
                return Result.Failure<NullableDatePeriod>("No overlap between date periods.");

            return new NullableDatePeriod(lowerLimit, upperLimit);
        }

        public bool IsAdjacentTo(NullableDatePeriod other)
        {
            // True when the periods share a boundary date; a null end never equals a start.
            return EndDate == other.StartDate || StartDate == other.EndDate;
        }

        public override string ToString()
        {
            if (EndDate.HasValue)
                return $"{StartDate} - {EndDate}";

            return $"{StartDate}";
        }

        public static Result<NullableDatePeriod, Error> Create(DateOnly startDate, DateOnly? endDate)
        {
            if (startDate == default)
                return Error.ValueInvalid(nameof(StartDate));

            if (endDate != null && endDate == default(DateOnly))
                return Error.ValueInvalid(nameof(EndDate));

            if (endDate != null && endDate < startDate)
                return DateTimePeriod.DateIntervalInvalid(nameof(EndDate));

            return new NullableDatePeriod(startDate, endDate);
        }

        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return StartDate;
            yield return EndDate;
        }
    }
}
