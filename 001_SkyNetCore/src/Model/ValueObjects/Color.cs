/*
 * Wraps a hex color code in the form "#RRGGBB", validated by Create into a Result and compared by
 * its code.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;

namespace Sky.NetCore.Model.ValueObjects;

[Owned]
public class Color : ValueObject {
    private Color() {
    }

    private Color(string hexCode) {
        HexCode = hexCode;
    }

    [MaxLength(7)]
    [MinLength(7)]
    public string HexCode { get; private set; }

    public static Result<Color, Error> Create(string hexCode) {
        if (string.IsNullOrWhiteSpace(hexCode))
            return Error.ValueRequired("Color");

        if (hexCode.Length != 7)
            return Error.LengthInvalid("Color", 7, hexCode.Length);

        // The pattern accepts only uppercase hex digits, so "#1A2B3C" passes while "#1a2b3c"
        // returns FormatInvalid. The length check runs first, so "#FFF" fails as LengthInvalid.
        if (!Regex.IsMatch(hexCode, @"^#[A-F0-9]{6}$"))
            return Error.FormatInvalid("Color", hexCode, "# 0-9 & A-F");

        return new Color(hexCode);
    }
    /// <summary>
    /// Reading Value of a failed Result throws, so Of suits only inputs known to be valid.
    /// </summary>
    public static Color Of(string hexCode) {
        return Create(hexCode).Value;
    }

    protected override IEnumerable<IComparable> GetEqualityComponents() {
        yield return HexCode;
    }
}
