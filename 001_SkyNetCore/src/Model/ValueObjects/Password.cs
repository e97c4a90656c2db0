/*
 * Wraps a trimmed, non-empty password as an owned value object, and Create rejects values longer
 * than 32 characters. ToString returns a fixed mask instead of the text, while the implicit string
 * conversion still yields the real value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;

namespace Sky.NetCore.Model.ValueObjects;

[Owned]
public class Password : ValueObject
{
    [MaxLength(50)]
    public string Value { get; }

    private Password()
    {
    }

    private Password(string value)
    {
        Value = value;
    }

    public static Result<Password, Error> Create(string value)
    {
        value = (value ?? string.Empty).Trim();

        if (value.Length == 0)
            return Error.ValueInvalid(nameof(Password));

        if (value.Length > 32)
            return Error.LengthInvalid(nameof(Password), 50, value.Length);

        return new Password(value);
    }

    public static Password Of(string value)
    {
        // Throws through the library when Create fails, e.g. for an empty or whitespace-only
        // string.
        return Create(value).Value;
    }

    public static explicit operator Password(string value)
    {
        return Create(value).Value;
    }

    public static implicit operator string(Password Password)
    {
        return Password.Value;
    }

    protected override IEnumerable<IComparable> GetEqualityComponents()
    {
        yield return Value;
    }

    public override string ToString()
    {
        return "********";
    }
}
