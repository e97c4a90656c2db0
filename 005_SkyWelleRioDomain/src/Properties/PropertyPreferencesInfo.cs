/*
 * Carries the starting preference values for a new property as a value object.
 * Property.Factory.Create reads only its PropertyId and OverallRatingModeId.
 */
using CSharpFunctionalExtensions;
using ValueObject = Sky.NetCore.Model.ValueObject;
using Sky.WelleRio.Domain.Appraisals;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Properties;

public class PropertyPreferencesInfo : ValueObject
{
    /// <summary>
    /// No shown code sets these or the other properties after construction, so they keep their
    /// initial values.
    /// </summary>
    public Id WeighingMethodId { get; private set; } = WeighingMethod.Weight.ID;
    public int DefaultPageSize { get; private set; } = 20;
    public bool UseCompetencyCategory { get; private set; } = false;

    private PropertyPreferencesInfo(Id propertyId, Id overallRatingModeId)
    {
        PropertyId = propertyId;
        OverallRatingModeId = overallRatingModeId;
    }
    public Id PropertyId { get; private set; }
    public Id? CompetencyRatingScaleId { get; private set; }
    [MaxLength(100)]
    public string? TimeZoneID { get; private set; }
    public Id OverallRatingModeId { get; private set; }
    public Id AppraisalPostingRoleId { get; private set; }
    /// <summary>
    /// Always returns a success; no input is checked.
    /// </summary>
    public static Result<PropertyPreferencesInfo, Error> Create(Id propertyId, Id overallRatingMode)
    {
        return new PropertyPreferencesInfo(propertyId, overallRatingMode);
    }
    /// <summary>
    /// Equality rests on PropertyId alone, so two infos for the same property compare equal even
    /// when their rating modes differ.
    /// </summary>
    protected override IEnumerable<IComparable> GetEqualityComponents()
    {
        yield return PropertyId;
    }
}
