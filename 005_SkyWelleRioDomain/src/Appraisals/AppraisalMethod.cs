/*
 * Enumerates the appraisal methods, Essay with id 1 and Competency with id 2, as the only two
 * instances declared. The overrides name the resource manager that supplies display names and the
 * database columns that hold the id, the name and the alternate name.
 */
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.Resources;

namespace Sky.WelleRio.Domain.Appraisals;
public class AppraisalMethod : Enumeration, ISystemTable
{
    public static readonly AppraisalMethod Essay = new AppraisalMethod(Id.Of(1), "Essay");
    public static readonly AppraisalMethod Competency = new AppraisalMethod(Id.Of(2), "Competency");
    private AppraisalMethod() { }
    private AppraisalMethod(Id id, string name) : base(id, name) { }

    public override System.Resources.ResourceManager GetResourceManager()
    {
        return AppraisalMethods.ResourceManager;
    }

    public override string GetIdDatabaseField()
    {
        return "MethodId";
    }

    public override string GetNameDatabaseField()
    {
        return "MethodName";
    }

    public override string GetNameAlternateDatabaseField()
    {
        return "MethodNameAlternate";
    }
}
