using System.Resources;

namespace Sky.WelleRio.Resources.Resx;

/// <summary>
/// Country names (ISO 3166-1 short names), keyed by the 3-letter country code.
/// </summary>
public class Countries
{
    private static ResourceManager resourceManager;

    public static ResourceManager ResourceManager =>
        resourceManager ??= new ResourceManager("Sky.WelleRio.Resources.Resx.Countries", typeof(Countries).Assembly);
}
