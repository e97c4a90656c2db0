using System.Resources;

namespace Sky.WelleRio.Resources.Resx;

/// <summary>
/// Nationality names, keyed by the 3-letter country code; a code with no entry takes the
/// country name.
/// </summary>
public class Nationalities
{
    private static ResourceManager resourceManager;

    public static ResourceManager ResourceManager =>
        resourceManager ??= new ResourceManager("Sky.WelleRio.Resources.Resx.Nationalities", typeof(Nationalities).Assembly);
}
