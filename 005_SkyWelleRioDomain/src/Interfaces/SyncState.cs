/*
 * Defines the two sync states, Pending (id 1) and Synced (id 2), as an Enumeration.
 * Grade.StartSync and Grade.SetSynced assign these values. The overrides supply the localized-name
 * resource manager and the column names, in the same pattern as InterfaceType.
 */
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.Resources;

namespace Sky.WelleRio.Domain.Interfaces;

/// <summary>
/// حالة التزامن مع نظام خارجي
/// </summary>
public class SyncState : Enumeration, ISystemTable
{
    #region Private Constructor for EF

    private SyncState()
    {
    }
    #endregion

    #region Static Constructor

    private SyncState(Id id, string name) : base(id, name)
    {
    }
    #endregion

    #region All EnumValues

    /// <summary>
    /// قيد الانتظار، لم يبدأ التزامن بعد
    /// </summary>
    public static readonly SyncState Pending = new(Id.Of(1), "Pending");

    /// <summary>
    /// تم التزامن بنجاح
    /// </summary>
    public static readonly SyncState Synced = new(Id.Of(2), "Synced");
    #endregion

    #region Methodss    

    public override ResourceManager GetResourceManager()
    {
        return SyncStates.ResourceManager;
    }

    /// <summary>
    /// SyncStateId is also the name of Grade's property that holds one of these states.
    /// </summary>
    public override string GetIdDatabaseField()
    {
        return "SyncStateId";
    }

    public override string GetNameDatabaseField()
    {
        return "SyncStateName";
    }

    public override string GetNameAlternateDatabaseField()
    {
        return "SyncStateNameAlternate";
    }
    #endregion
}
