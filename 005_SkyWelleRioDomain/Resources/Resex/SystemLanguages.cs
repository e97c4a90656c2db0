using System.Resources;

namespace Sky.WelleRio.Resources.Resex;

/// <summary>
/// Language names, keyed by language code.
/// </summary>
public class SystemLanguages
{
    private static ResourceManager resourceManager;

    public static ResourceManager ResourceManager =>
        resourceManager ??= new ResourceManager("Sky.WelleRio.Resources.Resex.SystemLanguages", typeof(SystemLanguages).Assembly);
}
