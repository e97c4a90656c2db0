/*
 * Immutable postal address that EF Core stores as an owned type inside its owner's table. Create
 * performs no validation, and equality compares the five parts in order.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace Sky.NetCore.Model.ValueObjects;

[Owned]
public class Address : ValueObject {
    public string Street { get; }
    public string City { get; }
    public string State { get; }
    public string PostalCode { get; }
    public string Country { get; }

    /// <summary>
    /// Parameterless constructor for EF Core materialization.
    /// </summary>
    private Address() { }

    private Address(string street, string city, string state, string postalCode, string country) {
        Street = street;
        City = city;
        State = state;
        PostalCode = postalCode;
        Country = country;
    }

    public static Address Create(string street, string city, string state, string postalCode, string country) {
        return new Address(street, city, state, postalCode, country);
    }

    protected override IEnumerable<IComparable> GetEqualityComponents() {
        yield return Street;
        yield return City;
        yield return State;
        yield return PostalCode;
        yield return Country;
    }

    /// <summary>
    /// Joins the parts with " - ", so a null part leaves an empty slot between separators.
    /// </summary>
    public override string ToString()
        => $"{Street} - {City} - {State} - {PostalCode} - {Country}";
}
