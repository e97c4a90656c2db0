using System.Globalization;
using System.Resources;

namespace Sky.NetCore.Resources;

/// <summary>
/// Reads one resource key in a primary culture and in an alternate culture.
/// </summary>
public class ResourceLocalizer
{
    private readonly ResourceManager _resourceManager;
    private readonly string _languageCulture;
    private readonly string _alternateLanguageCulture;

    public ResourceLocalizer(ResourceManager resourceManager, string languageCulture, string alternateLanguageCulture)
    {
        _resourceManager = resourceManager;
        _languageCulture = languageCulture;
        _alternateLanguageCulture = alternateLanguageCulture;
    }

    /// <summary>
    /// Null when the key is missing.
    /// </summary>
    public string GetString(string key) => GetString(key, _languageCulture);

    /// <summary>
    /// Null when the key is missing or no alternate culture is set.
    /// </summary>
    public string GetStringAlternate(string key)
    {
        if (string.IsNullOrWhiteSpace(_alternateLanguageCulture)) return null;
        return GetString(key, _alternateLanguageCulture);
    }

    private string GetString(string key, string culture)
    {
        var cultureInfo = string.IsNullOrWhiteSpace(culture) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(culture);
        return _resourceManager.GetString(key, cultureInfo);
    }
}
