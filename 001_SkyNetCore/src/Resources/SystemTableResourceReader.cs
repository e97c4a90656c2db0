using Sky.NetCore.Database;

namespace Sky.NetCore.Resources;

/// <summary>
/// The rows of a system table: the public static entries of T, localized.
/// </summary>
public class SystemTableResourceReader<T> : IResourceReader<T> where T : ILocalizable, ISystemTable
{
    public SystemTableResourceReader(string languageCulture, string alternateLanguageCulture)
    {
        LanguageCulture = languageCulture;
        AlternateLanguageCulture = alternateLanguageCulture;
    }

    public string LanguageCulture { get; }

    public string AlternateLanguageCulture { get; }

    public IEnumerable<T> GetAll() => StaticFieldReader.GetAllLocalized<T>(LanguageCulture, AlternateLanguageCulture);
}
