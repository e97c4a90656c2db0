/*
 * Represents a non-negative decimal quantity as an owned value object; Of and the explicit casts
 * validate through Create and throw InvalidCastException on negative input, with null mapping to
 * null.
 */
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;
using System;
using System.Collections.Generic;

namespace Sky.NetCore.Model.ValueObjects
{
    [Owned]
    public class Quantity : ValueObject
    {
        public decimal Value { get; }

        private Quantity()
        {
        }

        /// <summary>
        /// This constructor is public, so code that calls it directly skips Create's sign check.
        /// </summary>
        public Quantity(decimal value)
        {
            Value = value;
        }

        public static Quantity Of(decimal value)
        {
            return (Quantity)value;
        }

        public static Quantity Of(decimal? value)
        {
            return (Quantity)value;
        }

        public static implicit operator decimal(Quantity value)
        {
            return value.Value;
        }

        public static implicit operator decimal?(Quantity value)
        {
            // Null maps to a null decimal? rather than throwing.
            if (value == null)
                return default;

            return value.Value;
        }

        public static explicit operator Quantity(decimal value)
        {
            var result = Create(value);

            if (result.IsFailure)
                throw new InvalidCastException(result.Error.Message);

            return result.Value;
        }

        public static explicit operator Quantity(decimal? value)
        {
            if (!value.HasValue)
                return null;

            // Unwraps the value and reuses the non-null cast, so the same check and exception
            // apply.
            return (Quantity)value.Value;
        }

        public static Result<Quantity, Error> Create(decimal value)
        {
            // Zero is accepted; only values below zero fail, e.g. -0.5.
            if (value < 0)
            {
                return Error.ValueTooSmall(nameof(Quantity), 0);
            }

            return new Quantity(value);
        }

        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return Value;
        }

        public override string ToString()
        {
            // Two decimal places, e.g. 3 prints as 3.00.
            return Value.ToString("F2");
        }
    }
}
