/*
 * Defines the two weighing methods, Weight with id 1 and Share with id 2, as Enumeration values.
 * The overrides point the base class at the WeighingMethods resources and at the WeighingMethodId,
 * WeighingMethodName and WeighingMethodNameAlternate column names.
 */
using System.Resources;
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Appraisals;

public class WeighingMethod : Enumeration, ISystemTable
{
    public static readonly WeighingMethod Weight = new(Id.Of(1), "Weight");
    public static readonly WeighingMethod Share = new(Id.Of(2), "Share");

    private WeighingMethod()
    {
    }

    private WeighingMethod(Id id, string name) : base(id, name)
    {
    }

    public override ResourceManager GetResourceManager()
    {
        return WeighingMethods.ResourceManager;
    }
    
    public override string GetIdDatabaseField()
    {
        return "WeighingMethodId";
    }

    public override string GetNameDatabaseField()
    {
        return "WeighingMethodName";
    }

    public override string GetNameAlternateDatabaseField()
    {
        return "WeighingMethodNameAlternate";
    }
}
