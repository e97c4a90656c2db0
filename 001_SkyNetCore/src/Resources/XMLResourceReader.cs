using System.Xml.Serialization;

namespace Sky.NetCore.Resources;

/// <summary>
/// Reads a resource held as XML text (the root element is one T); a localizable T is localized
/// to the culture.
/// </summary>
public class XMLResourceReader<T>
{
    private readonly string _xmlContent;
    private readonly string _culture;

    public XMLResourceReader(string xmlContent, string culture)
    {
        _xmlContent = xmlContent;
        _culture = culture;
    }

    public IEnumerable<T> GetAll()
    {
        using var reader = new StringReader(_xmlContent);
        var item = (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        if (item is ILocalizable localizable) localizable.Localize(_culture, null);
        return new List<T> { item };
    }
}
