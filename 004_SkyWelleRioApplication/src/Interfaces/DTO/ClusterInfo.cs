/*
 * Describes a cluster by code, name and default language, with optional alternate name and
 * language; the Required attributes take effect only where data-annotation validation is run.
 */
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Application.Interfaces.DTO;

public class ClusterInfo
{
    [Required]
    public string ClusterCode { get; set; } = null!;
    
    [Required]
    public string ClusterName { get; set; } = null!;
    
    public string? ClusterNameAlternate { get; set; }
    
    [Required]
    public string DefaultLanguageCode { get; set; } = null!;

    public string? AlternateLanguageCode { get; set; }
    
    /// <summary>
    /// Defaults to false, and nothing here ties it to AlternateLanguageCode being set.
    /// </summary>
    public bool UseAlternateNames { get; set; }
}
