using System.Resources;

namespace Sky.WelleRio.Resources.Resex;

/// <summary>
/// Names of the entries, keyed "I" and the id in two digits (I01, I02, ...).
/// </summary>
public class AppraisalMethods
{
    private static ResourceManager resourceManager;

    public static ResourceManager ResourceManager =>
        resourceManager ??= new ResourceManager("Sky.WelleRio.Resources.Resex.AppraisalMethods", typeof(AppraisalMethods).Assembly);
}
