/*
 * Bare file name with an extension, at most 80 characters, validated by Create and convertible to
 * and from string. Equality uses the name text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;

namespace Sky.NetCore.Model.ValueObjects;

[Owned]
public class FileName : ValueObject {
    [MaxLength(80)]
    public string Value { get; }

    private FileName() { }

    private FileName(string value) {
        Value = value;
    }

    public string GetExtension() {
        return Path.GetExtension(Value);
    }

    public static Result<FileName, Sky.NetCore.Exception.Error> Create(string value) {

        // Directory separators count as invalid file-name characters, so "docs/a.txt" is rejected,
        // as is "readme" for having no extension. Both return ValueInvalid before the length check
        // runs.
        if (string.IsNullOrWhiteSpace(value) ||
            value.IndexOfAny(Path.GetInvalidFileNameChars()) != -1 ||
            !Path.HasExtension(value)) {
            return Sky.NetCore.Exception.Error.ValueInvalid("FileName");
        }

        if (value.Length > 80) return Sky.NetCore.Exception.Error.LengthInvalid("FileName", 80, value.Length);

        return new FileName(value);

    }

    /// <summary>
    /// Of and the explicit cast throw when Create fails, because they read Value on the failed
    /// Result.
    /// </summary>
    public static FileName Of(string value){
        return Create(value).Value;
    }

    public static explicit operator FileName(string value) {
        return Create(value).Value;
    }

    public static implicit operator string(FileName value) {
        return value.Value;
    }

    public override string ToString() {
        return Value;
    }
    protected override IEnumerable<IComparable> GetEqualityComponents() {
        yield return Value;
    }

}
