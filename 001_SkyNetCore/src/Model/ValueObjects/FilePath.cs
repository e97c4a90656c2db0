/*
 * File-system path of at most 80 characters that must be rooted or carry an extension. Its helpers
 * split the path through System.IO.Path and join it with another path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;

namespace Sky.NetCore.Model.ValueObjects;

[Owned]
public class FilePath : ValueObject {
    [MaxLength(80)]
    public string Value { get; }

    private FilePath() { }

    private FilePath(string value) {
        Value = value;
    }

    public string GetFileName() {
        return Path.GetFileName(Value);
    }
    /// <summary>
    /// Path.GetDirectoryName returns null for a root path such as "/".
    /// </summary>
    public string GetDirectoryName() {
        return Path.GetDirectoryName(Value);
    }

    public string GetExtension() {
        return Path.GetExtension(Value);
    }

    /// <summary>
    /// Path.Combine returns the second argument alone when it is rooted. The joined result is
    /// validated again, so a result longer than 80 characters throws.
    /// </summary>
    public FilePath Combine(FilePath relativePath) {
        string newPath = Path.Combine(Value, relativePath);
        return FilePath.Create(newPath).Value;

    }

    public static Result<FilePath, Sky.NetCore.Exception.Error> Create(string value) {

        if (string.IsNullOrWhiteSpace(value)) return Sky.NetCore.Exception.Error.ValueInvalid("FilePath");
        // A relative path needs an extension: "/data" and "docs/a.txt" pass, while "docs" fails.
        if (!Path.IsPathRooted(value) && !Path.HasExtension(value)) return Sky.NetCore.Exception.Error.ValueInvalid("FilePath");
        if (value.Length > 80) return Sky.NetCore.Exception.Error.LengthInvalid("FilePath", 80, value.Length);

        return new FilePath(value);

    }

    public static FilePath Of(string value) {
        return Create(value).Value;
    }

    public static explicit operator FilePath(string value) {
        return Create(value).Value;
    }

    public static implicit operator string(FilePath value) {
        return value.Value;
    }

    public override string ToString() {
        return Value;
    }
    protected override IEnumerable<IComparable> GetEqualityComponents() {
        yield return Value;
    }

}
