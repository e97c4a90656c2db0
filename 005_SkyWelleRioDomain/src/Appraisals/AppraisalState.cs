/*
 * Defines the appraisal states as static instances with fixed ids 1 to 8, and marks Posted,
 * Canceled and Discarded as final. GetAll finds these instances by reflection. Localize replaces
 * their names with resource-file text keyed by the state id.
 */
using System.ComponentModel.DataAnnotations;
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Resources;

namespace Sky.WelleRio.Domain.Appraisals;

public class AppraisalState : Entity, ILocalizable, ISystemTable
{
    [MaxLength(30)] public string StateName { get; private set; } = null!;

    public AppraisalState(Id stateId, string stateName, string? stateNameAlternate, bool isFinalState)
    {
        StateId = stateId;
        StateName = stateName;
        StateNameAlternate = stateNameAlternate;
        IsFinalState = isFinalState;
    }
    public Id StateId { get; private set; }
    [MaxLength(30)] public string? StateNameAlternate { get; private set; }

    public bool IsFinalState { get; set; }


    /// <summary>
    /// These are shared static objects, so Localize or a change to IsFinalState on one of them is
    /// seen by every caller.
    /// </summary>
    public static readonly AppraisalState Assigned = new(Id.Of(1), "Assigned", null, false);
    public static readonly AppraisalState Assessed = new(Id.Of(2), "Assessed", null, false);
    public static readonly AppraisalState Reviewed = new(Id.Of(3), "Reviewed", null, false);
    public static readonly AppraisalState Accepted = new(Id.Of(4), "Accepted", null, false);
    public static readonly AppraisalState Posted = new(Id.Of(5), "Posted", null, isFinalState: true);
    public static readonly AppraisalState Canceled = new(Id.Of(6), "Canceled", null, isFinalState: true);
    public static readonly AppraisalState Returned = new(Id.Of(7), "Returned", null, false);
    public static readonly AppraisalState Discarded = new(Id.Of(8), "Discarded", null, isFinalState: true);


    /// <summary>
    /// Reflects over the public static fields declared on this class and yields each one holding an
    /// AppraisalState, so a new field of this type is picked up automatically. Reflection does not
    /// promise any field order.
    /// </summary>
    public static IEnumerable<AppraisalState> GetAll()
    {
        var type = typeof(AppraisalState);
        var fields = type.GetFields(System.Reflection.BindingFlags.Static |
                                    System.Reflection.BindingFlags.Public |
                                    System.Reflection.BindingFlags.DeclaredOnly);

        foreach (var info in fields)
        {
            if (info.GetValue(null) is AppraisalState locatedValue) yield return locatedValue;
        }
    }

    public static AppraisalState Create(Id stateId, string stateName, string? stateNameAlternate, bool isFinalState)
    {
        return new AppraisalState(stateId, stateName, stateNameAlternate, isFinalState);
    }


    /// <summary>
    /// Looks up "I" plus the id padded to two digits; an id printing as 5 gives "I05". The
    /// arguments go to ResourceLocalizer, and each name is replaced only when a localized value is
    /// found. A null resource manager changes nothing.
    /// </summary>
    public void Localize(string stateName, string? stateNameAlternate)
    {
        var resourceManager = AppraisalStates.ResourceManager;

        if (resourceManager is null) return;

        var localizer = new ResourceLocalizer(resourceManager, stateName, stateNameAlternate);


        var stateNameLocalized = localizer.GetString($"I{StateId.ToString()!.PadLeft(2, '0')}");
        var stateNameAlternateLocalized = localizer.GetStringAlternate($"I{StateId.ToString()!.PadLeft(2, '0')}");

        if (stateNameLocalized is not null)
            StateName = stateNameLocalized;
        if (stateNameAlternateLocalized is not null)
            StateNameAlternate = stateNameAlternateLocalized;
    }
}
