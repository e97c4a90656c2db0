/*
 * Email address value, held trimmed and at most 150 characters long, and compared by its text. It
 * is created through Create's Result or through an explicit cast from string that throws on
 * invalid input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;

namespace Sky.NetCore.Model.ValueObjects;

[Owned]
public class Email : ValueObject {
    [MaxLength(150)]
    public string Value { get; private set; }

    private Email() { }

    private Email(string value) {
        Value = value;
    }

    public static Result<Email, Sky.NetCore.Exception.Error> Create(string value) {
        value = (value ?? string.Empty).Trim();

        if (value.Length == 0) return Exception.Error.InvalidEmail();
        if (value.Length > 150) return Sky.NetCore.Exception.Error.LengthInvalid("Email", 150, value.Length);
        if (!Regex.IsMatch(value, @"^[^@\s]+@[^@\s]+\.[^@\s.]+$")) return Sky.NetCore.Exception.Error.InvalidEmail();


        return new Email(value);
    }

    public static Email Of(string value) {
        return (Email)value;
    }

    /// <summary>
    /// Null maps to null. Any other invalid text throws when Value is read on the failed Result.
    /// </summary>
    public static explicit operator Email(string value) {
        if (value == null) return null;
        return Create(value).Value;
    }

    public static implicit operator string(Email email) {
        if(email == null) return null;
        return email.Value;
    }

    protected override IEnumerable<IComparable> GetEqualityComponents() {
        yield return Value;
    }

    public override string ToString() => Value.ToString();

}
