using Sky.NetCore.Model;

namespace Sky.NetCore.Resources;

/// <summary>
/// The entries of an Enumeration: without cultures the shared static entries themselves, with
/// cultures localized copies of them.
/// </summary>
public class EnumerationResourceReader<T> : IResourceReader<T> where T : Enumeration
{
    private readonly bool _localize;

    public EnumerationResourceReader()
    {
    }

    public EnumerationResourceReader(string languageCulture, string alternateLanguageCulture)
    {
        LanguageCulture = languageCulture;
        AlternateLanguageCulture = alternateLanguageCulture;
        _localize = true;
    }

    public string LanguageCulture { get; }

    public string AlternateLanguageCulture { get; }

    public IEnumerable<T> GetAll()
    {
        if (!_localize) return StaticFieldReader.GetAll<T>();
        return StaticFieldReader.GetAllLocalized<T>(LanguageCulture, AlternateLanguageCulture);
    }
}
