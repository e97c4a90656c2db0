/*
 * Enumeration of appraisal designations, kept as a system table. It maps its id, name and
 * alternate-name fields to the database column names below, and takes its display text from a
 * resource manager.
 */
using System.Resources;
using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.AppraisalRules;

public class Designation : Enumeration, ISystemTable
{
    private Designation()
    {
    }

    private Designation(Id id, string name) : base(id, name)
    {
    }

    public override ResourceManager GetResourceManager()
    {
        return Sky.WelleRio.Resources.Resx.Designation.ResourceManager;
    }

    public override string GetIdDatabaseField()
    {
        return "DesignationId";
    }

    public override string GetNameDatabaseField()
    {
        return "DesignationName";
    }

    public override string GetNameAlternateDatabaseField()
    {
        return "DesignationNameAlternate";
    }

    /// <summary>
    /// Currently the only declared designation, with id 1.
    /// </summary>
    public static readonly Designation UnitHead = new(Id.Of(1), "Admin Unit Head");
}
