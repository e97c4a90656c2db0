using System.Globalization;
using System.Resources;

namespace Sky.WelleRio.Resources.Properties;

/// <summary>
/// Menu is the XML of the application menu that XMLResourceReader&lt;Menu&gt; reads.
/// </summary>
public class Resources
{
    private static ResourceManager resourceManager;

    public static ResourceManager ResourceManager =>
        resourceManager ??= new ResourceManager("Sky.WelleRio.Resources.Properties.Resources", typeof(Resources).Assembly);

    public static CultureInfo Culture { get; set; }

    public static string Menu => ResourceManager.GetString("Menu", Culture);
}
