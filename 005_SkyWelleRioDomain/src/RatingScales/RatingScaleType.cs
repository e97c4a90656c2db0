/*
 * RatingScaleType is a fixed set of rating scale types, exposed as static instances and compared
 * by id in RatingScale. As a system table it also names the resource manager and the database
 * column names used for the type's id, name and alternate name.
 */
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Database;
using System.Resources;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.RatingScales;

public class RatingScaleType : Enumeration, ISystemTable
{
    #region Types
    
    /// <summary>
    /// The ids 1, 2 and 3 identify the types; RatingScale stores and compares these ids in
    /// RatingScaleTypeId.
    /// </summary>
    public static readonly RatingScaleType Likert = new RatingScaleType(Id.Of(1), "Likert");
    public static readonly RatingScaleType Numeric = new RatingScaleType(Id.Of(2), "Numeric");
    public static readonly RatingScaleType Graphical = new RatingScaleType(Id.Of(3), "Graphical");
    
    #endregion
    
    #region Constructors
    
    /// <summary>
    /// This constructor use by EF
    /// </summary>
    private RatingScaleType()
    {
    }
    
    /// <summary>
    /// This constructor use to create types only
    /// </summary>
    private RatingScaleType(Id id, string name) : base(id, name)
    {
    }
    
    #endregion
    
    #region System Table Methods
    
    /// <summary>
    /// Returns the manager of the RatingScaleTypes resx resources.
    /// </summary>
    public override ResourceManager GetResourceManager()
    {
        return RatingScaleTypes.ResourceManager;
    }

    public override string GetIdDatabaseField()
    {
        return "RatingScaleTypeId";
    }

    public override string GetNameDatabaseField()
    {
        return "RatingScaleTypeName";
    }

    public override string GetNameAlternateDatabaseField()
    {
        return "RatingScaleTypeNameAlternate";
    }
    
    #endregion
}
