/*
 * Holds per-property settings for page size, time zone, competency rating and appraisal behaviour,
 * as an entity reached through Property. Each update method replaces its own fixed group of fields
 * together.
 */
using Sky.WelleRio.Domain.Appraisals;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Properties;

public class PropertyPreferences : Entity
{
    /// <summary>
    /// These defaults apply under both constructors: the Weight weighing method, page size 20, and
    /// both flags off.
    /// </summary>
    public Id WeighingMethodId { get; private set; } = WeighingMethod.Weight.ID;
    public int DefaultPageSize { get; private set; } = 20;
    public bool UseCompetencyCategory { get; private set; } = false;
    public bool AutoAcceptApprisal { get; private set; } = false;

    /// <summary>
    /// OverallRatingModeId stays at its type's default here; only the two-argument constructor sets
    /// it.
    /// </summary>
    public PropertyPreferences(Id propertyId)
    {
        PropertyId = propertyId;
    }

    public PropertyPreferences(Id propertyId, Id overallRatingModeId)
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
    /// Stores the page size without a range check. A blank time zone becomes null; any other value
    /// is trimmed.
    /// </summary>
    public void UpdatePropertyPreferences(int defaultPageSize, string timeZoneID)
    {
        DefaultPageSize = defaultPageSize;
        TimeZoneID = string.IsNullOrWhiteSpace(timeZoneID) ? null : timeZoneID.Trim();
    }

    /// <summary>
    /// Overwrites all three competency fields together, so callers must pass the current values for
    /// any they mean to keep.
    /// </summary>
    public void UpdateCompetencySetup(Id weighingMethodId, Id competencyRatingScaleId, bool useCompetencyCategory)
    {
        WeighingMethodId = weighingMethodId;
        CompetencyRatingScaleId = competencyRatingScaleId;
        UseCompetencyCategory = useCompetencyCategory;
    }

    /// <summary>
    /// Replaces the rating mode, posting role and auto-accept flag together, in the same
    /// all-at-once way.
    /// </summary>
    public void UpdateAppraisalSetup(Id overallRatingModeId, Id PostingRoleId, bool autoAcceptApprisal)
    {
        OverallRatingModeId = overallRatingModeId;
        AppraisalPostingRoleId = PostingRoleId;
        AutoAcceptApprisal = autoAcceptApprisal;
    }
}
