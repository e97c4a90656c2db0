/*
 * Holds a percentage between 0 and 100 inclusive as an owned value object. Create validates the
 * range; Of and the explicit casts go through it and throw InvalidCastException when the value is
 * out of range, while the nullable forms carry null through in both directions.
 */
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;
using System;
using System.Collections.Generic;

namespace Sky.NetCore.Model.ValueObjects
{
    [Owned]
    public class Percentage : ValueObject
    {
        public decimal Value { get; }

        private Percentage()
        {
        }

        private Percentage(decimal value)
        {
            Value = value;
        }

        public static Percentage Of(decimal value)
        {
            // For example, Of(100m) succeeds and Of(100.01m) throws InvalidCastException.
            return (Percentage)value;
        }

        public static Percentage Of(decimal? value)
        {
            return (Percentage)value;
        }

        public static implicit operator decimal(Percentage value)
        {
            return value.Value;
        }

        public static implicit operator decimal?(Percentage value)
        {
            // Null maps to null rather than throwing.
            if (value == null)
                return default;

            return value.Value;
        }

        public static explicit operator Percentage(decimal value)
        {
            var result = Create(value);

            if (result.IsFailure)
                throw new InvalidCastException(result.Error.Message);

            return result.Value;
        }

        public static explicit operator Percentage(decimal? value)
        {
            if (!value.HasValue)
                return null;

            return (Percentage)value.Value;
        }

        public static Result<Percentage, Error> Create(decimal value)
        {
            // Both ends are inclusive, so 0 and 100 are valid; the value is stored as given, so 25
            // means 25 and not 0.25.
            if (value < 0m || value > 100m)
            {
                return Error.ValueOutOfRange(nameof(Percentage), 0, 100);
            }

            return new Percentage(value);
        }

        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return Value;
        }

        public override string ToString()
        {
            // Two decimal places, e.g. 12.5 becomes 12.50.
            return Value.ToString("F2");
        }
    }
}
