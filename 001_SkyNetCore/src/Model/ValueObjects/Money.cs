/*
 * Represents a non-negative decimal amount as an owned value object. Create enforces the sign
 * rule; Of and the explicit casts route through it and throw InvalidCastException on negative
 * input, while the nullable overloads map null to null. The arithmetic operators build their
 * results directly through the private constructor.
 */
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;
using System;
using System.Collections.Generic;

namespace Sky.NetCore.Model.ValueObjects
{
    [Owned]
    public class Money : ValueObject
    {
        public decimal Value { get; }
        /// <summary>
        /// Decimal equality ignores scale, so 0.00 and 0 both count as zero.
        /// </summary>
        public bool IsZero => Value == decimal.Zero;

        private Money()
        {
        }

        private Money(decimal value)
        {
            Value = value;
        }

        public static Result<Money, Error> Create(decimal value)
        {
            if (value < 0)
                return Error.ValueInvalid(nameof(Money));

            return new Money(value);
        }

        public static Money Of(decimal amount)
        {
            return (Money)amount;
        }

        public static Money Of(decimal? amount)
        {
            return (Money)amount;
        }

        public static Money operator *(Money amount, decimal multiplier)
        {
            return new Money(amount.Value * multiplier);
        }

        public static Money operator /(Money amount, decimal div)
        {
            // A zero divisor throws DivideByZeroException from decimal division.
            return new Money(amount.Value / div);
        }

        public static Money operator +(Money amount1, Money amount2)
        {
            return new Money(amount1.Value + amount2.Value);
        }

        public static Money operator -(Money amount1, Money amount2)
        {
            return new Money(amount1.Value - amount2.Value);
        }

        public static implicit operator decimal(Money amount)
        {
            return amount.Value;
        }

        public static implicit operator decimal?(Money amount)
        {
            // A null Money becomes a null decimal? rather than throwing.
            if (amount == null)
                return default;

            return amount.Value;
        }

        public static explicit operator Money(decimal amount)
        {
            var result = Create(amount);

            if (result.IsFailure)
                throw new InvalidCastException(result.Error.Message);

            return result.Value;
        }

        public static explicit operator Money(decimal? amount)
        {
            // Null input gives a null Money, so nullable values convert without an error.
            if (!amount.HasValue)
                return null;

            return (Money)amount.Value;
        }

        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return Value;
        }

        public override string ToString()
        {
            // Always four decimal places with the current culture's separator, e.g. 12.5 prints as
            // 12.5000.
            return Value.ToString("F4");
        }
    }
}
