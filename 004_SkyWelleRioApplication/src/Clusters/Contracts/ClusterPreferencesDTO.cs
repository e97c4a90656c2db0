/*
 * Transfer shape for cluster language settings: a default language, a UseAlternateNames switch and
 * an optional alternate language.
 */
namespace Sky.WelleRio.Application.Clusters.Contracts;

public class ClusterPreferencesDTO
{
    public string DefaultLanguageCode { get; set; } = null!;
    public string DefaultLanguageName { get; set; } = null!;
    public bool UseAlternateNames  { get; set; }
    public string? AlternateLanguageCode { get; set; } = null!;
    public string? AlternateLanguageName { get; set; } = null!;
}
