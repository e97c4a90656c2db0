/*
 * Input for changing a cluster's default language, alternate-name switch and alternate language.
 */
namespace Sky.WelleRio.Application.Clusters.Contracts;

public class UpdateClusterPreferencesRequest
{
    public string DefaultLanguageCode { get; set; } = null!;
    public bool UseAlternateNames { get; set; }
    public string? AlternateLanguageCode { get; set; }
}
