/*
 * Defines the kinds of interface as an Enumeration with one value, Daltedex, whose id is 1. The
 * overrides give the base class the resource manager for localized names and the database column
 * names for id, name and alternate name.
 */
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.Resources;

namespace Sky.WelleRio.Domain.Interfaces;

/// <summary>
/// رنواع الواجهات
/// </summary>
public class InterfaceType : Enumeration, ISystemTable
{
    #region Private Constructor for EF               
    private InterfaceType()
    {
    }
    #endregion

    #region Static Constructor                       
    private InterfaceType(Id id, string name) : base(id, name)
    {
    }
    #endregion

    #region All EnumValues                           
    
    /// <summary>
    /// Each new interface kind needs its own static instance here with a distinct id.
    /// </summary>
    public static readonly InterfaceType Daltedex = new(Id.Of(1), "Daltedex");
    #endregion

    #region Methodss    

    public override ResourceManager GetResourceManager()
    {
        return InterfaceTypes.ResourceManager;
    }

    public override string GetIdDatabaseField()
    {
        return "InterfaceTypeId";
    }

    public override string GetNameDatabaseField()
    {
        return "InterfaceTypeName";
    }

    public override string GetNameAlternateDatabaseField()
    {
        return "InterfaceTypeNameAlternate";
    }
    #endregion
}
