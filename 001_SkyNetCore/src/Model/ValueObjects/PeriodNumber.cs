/*
 * Wraps a period number from 1 to 365 as an owned short value object; Of and the explicit cast
 * throw through the library when Create fails.
 */
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;
using System;
using System.Collections.Generic;

namespace Sky.NetCore.Model.ValueObjects
{
    [Owned]
    public class PeriodNumber : ValueObject
    {
        private PeriodNumber() { }

        private PeriodNumber(short value)
        {
            Value = value;
        }

        public short Value { get; private set; }

        public static PeriodNumber Of(short value)
        {
            return Create(value).Value;
        }

        public static implicit operator short(PeriodNumber value)
        {
            return value.Value;
        }

        public static explicit operator PeriodNumber(short value)
        {
            return Create(value).Value;
        }

        public static Result<PeriodNumber, Error> Create(short value)
        {
            // Both 0 and 366 are rejected, and those two numbers are the ones passed to the error.
            if (value <= 0 || value >= 366)
            {
                return Error.ValueOutOfRange(nameof(PeriodNumber), 0, 366);
            }

            return new PeriodNumber(value);
        }

        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            // Equality rests on the number alone.
            yield return Value;
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
