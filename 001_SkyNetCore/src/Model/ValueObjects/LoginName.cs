/*
 * Wraps a validated login name as an EF Core owned value object; Create trims input and returns an
 * Error result instead of throwing, while Of and the explicit cast throw on invalid input.
 */
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Sky.NetCore.Model.ValueObjects;

[Owned]
public class LoginName : ValueObject
{
    [MaxLength(50)]
    public string Value { get; }

    private LoginName()
    {
    }

    private LoginName(string value)
    {
        Value = value;
    }

    public static Result<LoginName, Error> Create(string value)
    {
        value = (value ?? string.Empty).Trim();

        if (value.Length == 0)
            return Error.ValueInvalid(nameof(LoginName));

        if (value.Length > 50)
            return Error.LengthInvalid(nameof(LoginName), 50, value.Length);

        // Must start with an ASCII letter, followed by up to 49 letters, digits, dots, underscores
        // or at signs; for example "j.doe@x" passes and "1abc" fails.
        if (!Regex.IsMatch(value, @"^[a-zA-Z][a-zA-Z0-9._@]{0,49}$"))
            return Error.ValueInvalid(nameof(LoginName));

        return new LoginName(value);
    }

    public static LoginName Of(string value)
    {
        // Reading Value of a failed Result throws in CSharpFunctionalExtensions, so callers must
        // pass input they already know is valid.
        return Create(value).Value;
    }

    public static explicit operator LoginName(string value)
    {
        return Create(value).Value;
    }

    public static implicit operator string(LoginName LoginName)
    {
        return LoginName.Value;
    }

    protected override IEnumerable<IComparable> GetEqualityComponents()
    {
        yield return Value;
    }

    public override string ToString()
    {
        return Value;
    }
}
