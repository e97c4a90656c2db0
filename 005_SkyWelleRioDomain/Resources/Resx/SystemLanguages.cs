using System.Resources;

namespace Sky.WelleRio.Resources.Resx;

/// <summary>
/// Language names, keyed by language code.
/// </summary>
public class SystemLanguages
{
    private static ResourceManager resourceManager;

    public static ResourceManager ResourceManager =>
        resourceManager ??= new ResourceManager("Sky.WelleRio.Resources.Resx.SystemLanguages", typeof(SystemLanguages).Assembly);
}
