/*
 * Gives localized field names for validation errors through a lazily created ResourceManager over
 * the embedded Resource table.
 */
using System.Globalization;
using System.Resources;

namespace Sky.WelleRio.Resources;

/// <summary>
/// Field names shown in validation errors.
/// </summary>
public class Resource
{
    private static ResourceManager resourceManager;

    public static ResourceManager ResourceManager =>
        resourceManager ??= new ResourceManager("Sky.WelleRio.Resources.Resource", typeof(Resource).Assembly);

    public static CultureInfo Culture { get; set; }

    /// <summary>
    /// With Culture null, GetString uses the current UI culture; a missing key returns null.
    /// </summary>
    public static string PropertyId => ResourceManager.GetString("PropertyId", Culture);

    public static string PropertyName => ResourceManager.GetString("PropertyName", Culture);

    public static string PropertyNameAlternate => ResourceManager.GetString("PropertyNameAlternate", Culture);
}
