/*
 * Describes a property by required code and name, plus an optional alternate name and a time zone
 * identifier kept as an unparsed string.
 */
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Application.Interfaces.DTO;

public class PropertyInfo
{
    [Required]
    public string PropertyCode { get; set; } = null!;
    
    [Required]
    public string PropertyName { get; set; } = null!;
    
    public string? PropertyNameAlternate { get; set; }
    
    public string? TimeZoneID { get; set; }
}
