/*
 * A property listing row with the numeric id, property and cluster codes, and the name; both codes
 * default to empty strings.
 */
namespace Sky.WelleRio.Application.Properties.Contracts;

public class PropertyMainDTO
{
    public int PropertyId { get; set; }
    public string PropertyCode { get; set; } = string.Empty;
    public string ClusterCode { get; set; } = string.Empty;
    public string PropertyName { get; set; } = null!;
    public string? PropertyNameAlternate { get; set; } = null!;
}
