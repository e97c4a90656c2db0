/*
 * Exposes the validators' localized messages through a ResourceManager created on first access and
 * looked up in Culture.
 */
using System.Globalization;
using System.Resources;

namespace Sky.WelleRio.Resources.Validations;

/// <summary>
/// Messages of the request validators.
/// </summary>
public class ValidatorMessages
{
    private static ResourceManager resourceManager;

    public static ResourceManager ResourceManager =>
        resourceManager ??= new ResourceManager("Sky.WelleRio.Resources.Validations.ValidatorMessages", typeof(ValidatorMessages).Assembly);

    public static CultureInfo Culture { get; set; }

    /// <summary>
    /// A null Culture means the current UI culture is used for the lookup.
    /// </summary>
    public static string CHECK_INPUTS => ResourceManager.GetString("CHECK_INPUTS", Culture);
}
