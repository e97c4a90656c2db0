/*
 * Lets an object localize itself to a culture, given an alternate culture too.
 */
namespace Sky.NetCore.Resources;

public interface ILocalizable
{
    void Localize(string languageCulture, string alternateLanguageCulture);
}
