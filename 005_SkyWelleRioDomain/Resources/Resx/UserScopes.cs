using System.Resources;

namespace Sky.WelleRio.Resources.Resx;

/// <summary>
/// Names of the entries, keyed "I" and the id in two digits (I01, I02, ...).
/// </summary>
public class UserScopes
{
    private static ResourceManager resourceManager;

    public static ResourceManager ResourceManager =>
        resourceManager ??= new ResourceManager("Sky.WelleRio.Resources.Resx.UserScopes", typeof(UserScopes).Assembly);
}
