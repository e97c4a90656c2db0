/*
 * Pairs a language code with its display name.
 */
namespace Sky.WelleRio.Application.Clusters.Contracts
{
    public class SystemLanguageDTO
    {
        public string LanguageCode { get; set; } = null!;
        public string LanguageName { get; set; } = null!;
    }
}
