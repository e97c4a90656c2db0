/*
 * Lists the four appraisal types (Managerial, Peers, Subordinate, Self) with ids 1 to 4 as
 * Enumeration values. The overrides give the base class the AppraisalTypes resources and the
 * TypeId, TypeName and TypeNameAlternate column names.
 */
using System.Resources;
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Appraisals;

public class AppraisalType : Enumeration, ISystemTable
{
    public static readonly AppraisalType Managerial = new(Id.Of(1), "Managerial");
    public static readonly AppraisalType Peers = new(Id.Of(2), "Peers");
    public static readonly AppraisalType Subordinate = new(Id.Of(3), "Subordinate");
    public static readonly AppraisalType Self = new(Id.Of(4), "Self");

    private AppraisalType()
    {
    }

    private AppraisalType(Id id, string name) : base(id, name)
    {
    }


    /// <summary>
    /// Names are localized from the AppraisalTypes resources; how they are applied is left to the
    /// base class.
    /// </summary>
    public override ResourceManager GetResourceManager()
    {
        return AppraisalTypes.ResourceManager;
    }
    
    public override string GetIdDatabaseField()
    {
        return "TypeId";
    }

    public override string GetNameDatabaseField()
    {
        return "TypeName";
    }

    public override string GetNameAlternateDatabaseField()
    {
        return "TypeNameAlternate";
    }
}
