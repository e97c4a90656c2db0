/*
 * Image reference that pairs a key of up to 512 characters with raw bytes; Create wraps both
 * without checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;

namespace Sky.NetCore.Model.ValueObjects;

[Owned]
public class Image : ValueObject {

    private Image() { }

    private Image(string imageKey, byte[] imageBinary) {
        ImageKey = imageKey;
        ImageBinary = imageBinary;
    }

    [MaxLength(512)]
    public string ImageKey { get; private set; }

    public byte[] ImageBinary { get; private set; }


    public static Result<Image, Sky.NetCore.Exception.Error> Create(string imageKey ,byte[] imageBinary) {

        return new Image(imageKey, imageBinary);

    }
    /// <summary>
    /// Equality uses only ImageKey, so two images with the same key but different bytes are equal.
    /// </summary>
    protected override IEnumerable<IComparable> GetEqualityComponents() {
        yield return ImageKey;
    }
    public override string ToString() {
        return ImageKey;
    }
}
