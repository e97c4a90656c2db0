/*
 * Models a property within a cluster as an aggregate root, holding its code, names, symbol, logo
 * key, sync state and one PropertyPreferences. Factory.Create checks the required text, builds the
 * preferences from a PropertyPreferencesInfo and returns a Result holding either the property or
 * the first Error found. The update methods change fields in place and forward time zone and page
 * size to PropertyPreferences, doing nothing there when it is null. StartSync and SetSynced set
 * SyncStateId to the pending or synced value.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;
using static Sky.WelleRio.Domain.Properties.Property.Factory;

namespace Sky.WelleRio.Domain.Properties;

public class Property : AggregateRoot
{
    /// <summary>
    /// Trims every string, so a null code, name or symbol throws; Factory.Create rejects null or
    /// blank values before reaching this constructor.
    /// </summary>
    public Property(Id clusterId, Id propertyId, string propertyCode, string propertyName, string propertySymbol)
    {
        ClusterId = clusterId;
        PropertyId = propertyId;
        PropertyCode = propertyCode.Trim();
        PropertyName = propertyName.Trim();
        PropertySymbol = propertySymbol.Trim();
    }

    [MaxLength(3)]
    public string PropertyCode { get; private set; } = null!;
    [MaxLength(80)]
    public string PropertyName { get; private set; } = null!;
    [MaxLength(5)]
    public string PropertySymbol { get; private set; } = null!;
    public Id ClusterId { get; private set; }
    public Id PropertyId { get; private set; }
    [MaxLength(80)]
    public string? PropertyNameAlternate { get; private set; }
    [MaxLength(512)]
    public string? LogoKey { get; private set; }
    public virtual PropertyPreferences? PropertyPreferences { get; private set; }
    public Id? SyncStateId { get; private set; }

    /// <summary>
    /// Returns the first ValueRequired error before any field is changed, so a failed call leaves
    /// the property as it was. When useAlternateNames is false, the stored alternate name is kept,
    /// not cleared.
    /// </summary>
    public Result<bool, Error> UpdatePropertyMainInfo(string propertyName, string propertyNameAlternate, bool useAlternateNames)
    {
        if (string.IsNullOrWhiteSpace(propertyName))
            return Error.ValueRequired(nameof(PropertyName), nameof(PropertyName));
        if (useAlternateNames && string.IsNullOrWhiteSpace(propertyNameAlternate))
            return Error.ValueRequired(nameof(PropertyNameAlternate), nameof(PropertyNameAlternate));
        PropertyName = propertyName.Trim();
        if (useAlternateNames)
            PropertyNameAlternate = propertyNameAlternate.Trim();
        return true;
    }

    public void UpdatePropertyTimeZoneID(string timeZoneID)
    {
        // Passes the current DefaultPageSize back in, so only the time zone changes.
        PropertyPreferences?.UpdatePropertyPreferences(PropertyPreferences.DefaultPageSize, timeZoneID);
    }

    /// <summary>
    /// Unlike UpdatePropertyMainInfo, a blank alternate name here is cleared to null instead of
    /// failing, and with isUseAlternateNames false it is left untouched. A blank logo key also
    /// becomes null, and a null propertySymbol throws on Trim.
    /// </summary>
    public void UpdateProperty(string propertySymbol, string propertyNameAlternate, string logoKey, int defaultPageSize, string timeZoneID, bool isUseAlternateNames)
    {
        PropertySymbol = propertySymbol.Trim();
        if (isUseAlternateNames)
            PropertyNameAlternate = string.IsNullOrWhiteSpace(propertyNameAlternate) ? null : propertyNameAlternate.Trim();
        LogoKey = !string.IsNullOrWhiteSpace(logoKey) ? logoKey.Trim() : null;
        PropertyPreferences?.UpdatePropertyPreferences(defaultPageSize, timeZoneID);
    }

    public void StartSync()
    {
        SyncStateId = SyncState.Pending;
    }

    public void SetSynced()
    {
        SyncStateId = SyncState.Synced;
    }

    public static class Factory
    {
        /// <summary>
        /// Runs its checks in the order code, name, symbol, then alternate name, and returns the
        /// first blank one as the error, so a property is only built once all four pass.
        /// </summary>
        public static Result<Property, Error> Create(Id clusterId, Id propertyId, string propertyCode, string propertyName, string propertyNameAlternate, string propertySymbol, string logoKey,
            PropertyPreferencesInfo propertyPreferencesInfo, bool useAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(propertyCode))
                return Error.ValueRequired(nameof(PropertyCode), nameof(PropertyCode));
            if (string.IsNullOrWhiteSpace(propertyName))
                return Error.ValueRequired(nameof(PropertyName), nameof(PropertyName));
            if (string.IsNullOrWhiteSpace(propertySymbol))
                return Error.ValueRequired(nameof(PropertySymbol), nameof(PropertySymbol));
            if (useAlternateNames && string.IsNullOrWhiteSpace(propertyNameAlternate))
                return Error.ValueRequired(nameof(PropertyNameAlternate), nameof(PropertyNameAlternate));

            // Takes only PropertyId and OverallRatingModeId from the info. The other preferences
            // start from PropertyPreferences' own defaults, such as page size 20.
            PropertyPreferences propertyPreferences = new PropertyPreferences(propertyPreferencesInfo.PropertyId, propertyPreferencesInfo.OverallRatingModeId);
            Property property = new Property(clusterId, propertyId, propertyCode, propertyName, propertySymbol);
            if (useAlternateNames)
                property.PropertyNameAlternate = propertyNameAlternate.Trim();
            property.LogoKey = !string.IsNullOrWhiteSpace(logoKey) ? logoKey.Trim() : null;
            property.PropertyPreferences = propertyPreferences;
            return property;
        }
    }
}
