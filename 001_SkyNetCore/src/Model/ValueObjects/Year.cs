/*
 * Wraps a calendar year between 1 and 2999 as an owned short value object. Of throws through the
 * library on failure, the explicit casts throw InvalidCastException, and the nullable conversions
 * pass null through in both directions.
 */
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;
using System;
using System.Collections.Generic;

namespace Sky.NetCore.Model.ValueObjects
{
    [Owned]
    public class Year : ValueObject
    {
        private Year() { }

        private Year(short value)
        {
            Value = value;
        }

        public short Value { get; private set; }

        public static Year Of(short value)
        {
            // Reads Value of the Result directly, so an out-of-range year throws the library's
            // exception.
            return Create(value).Value;
        }

        public static implicit operator short(Year value)
        {
            return value.Value;
        }

        public static implicit operator short?(Year value)
        {
            if (value == null)
                return default;

            return value.Value;
        }

        public static explicit operator Year(short value)
        {
            var result = Create(value);

            if (result.IsFailure)
                throw new InvalidCastException(result.Error.Message);

            return result.Value;
        }

        public static explicit operator Year(short? value)
        {
            if (!value.HasValue)
                return null;

            // Reuses the non-nullable cast, so the same range check and exception apply.
            return (Year)value.Value;
        }

        public static Result<Year, Error> Create(short value)
        {
            // Both 0 and 3000 are rejected, so 2999 is the last valid year, and negative shorts
            // fail too.
            if (value <= 0 || value >= 3000)
            {
                return Error.ValueInvalid(nameof(Year));
            }

            return new Year(value);
        }

        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return Value;
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
