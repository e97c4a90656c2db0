/*
 * Gender defines a closed set of two enumeration values, each built from an Id and a name. Its
 * overrides give the Enumeration base the resource manager for the Genders resources and the
 * database column names for the id, name and alternate name.
 */
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.Resources;

namespace Sky.WelleRio.Domain.Employees;

/// <summary>
/// Gender
/// </summary>
public class Gender : Enumeration, ISystemTable
{
    /// <summary>
    /// nameof makes the stored name equal the field name, so renaming this field changes the value.
    /// </summary>
    public static readonly Gender Male = new(Id.Of(1), nameof(Male));
    public static readonly Gender Female = new(Id.Of(2), nameof(Female));

    /// <summary>
    /// Both constructors are private, so no Gender can be created outside this class.
    /// </summary>
    private Gender() { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="name">A string holding the enumeration name</param>
    private Gender(Id id, string name) : base(id, name) { }

    /// <inheritdoc cref="Enumeration.GetResourceManager"/>
    public override ResourceManager GetResourceManager()
    {
        return Genders.ResourceManager;
    }

    /// <inheritdoc />
    public override string GetIdDatabaseField()
    {
        // These column names are plain literals and must be changed by hand if the columns are
        // renamed.
        return "GenderId";
    }

    /// <inheritdoc />
    public override string GetNameDatabaseField()
    {
        return "GenderName";
    }

    /// <inheritdoc />
    public override string GetNameAlternateDatabaseField()
    {
        return "GenderNameAlternate";
    }
}
