/*
 * Positive integer identifier used across the model as a value object, and ordered and compared by
 * Value. It is built by Create into a Result, or by explicit casts that throw InvalidCastException
 * for zero or negative input. Implicit casts turn it back into int or int?.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;

namespace Sky.NetCore.Model.ValueObjects;

[Owned]
public class Id : ValueObject, IComparable, IComparable<Id> {
    public int Value { get; private set; }
    private Id(int value) {
        Value = value;
    }
    public static Id Of(int value) {
        return (Id)value;
    }
    public static Id Of(int? value) {
        return (Id)value;
    }

    public static implicit operator int(Id value) {
        return value.Value;
    }

    public static implicit operator int?(Id value) {
        if (value == null) return null;
        return value.Value;
    }

    /// <summary>
    /// Goes through the obsolete single-argument Create, so the error names the source "Id"; (Id)0
    /// and (Id)(-5) both throw.
    /// </summary>
    public static explicit operator Id(int value) {
        var resultValue = Create(value);
        if (resultValue.IsFailure) throw new InvalidCastException(resultValue.Error.Message);
        return resultValue.Value;
    }

    /// <summary>
    /// A null int? becomes a null Id instead of failing.
    /// </summary>
    public static explicit operator Id(int? value) {
        if (value == null) return null;
        return (Id) value.Value;
    }

    [Obsolete("use create(int, string) instead.")]
    public static Result<Id, Error> Create(int value) {
        if (value <= 0) return Error.IdInvalid("Id",value);
        return new Id(value);
    }

    /// <summary>
    /// source names the field in the IdInvalid error, so Create(0, "OrderId") reports OrderId.
    /// </summary>
    public static Result<Id, Error> Create(int value,string source) {
        if (value <= 0) return Error.IdInvalid(source, value);
        return new Id(value);
    }

    protected override IEnumerable<IComparable> GetEqualityComponents() {
        yield return Value;
    }

    /// <summary>
    /// Orders by Value; a null Id sorts first.
    /// </summary>
    public int CompareTo(Id other) => other == null ? 1 : Value.CompareTo(other.Value);

    /// <summary>
    /// Anything that is not an Id, including null, is treated as null, so this instance compares as
    /// greater and the method returns 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo(obj as Id);

    public override string ToString() => Value.ToString();
}
