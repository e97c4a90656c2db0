/*
 * Describes a grade under a property by name and optional alternate name, with an optional list of
 * position Ids that may be null or empty.
 */
using Sky.NetCore.Model.ValueObjects;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Application.Interfaces.DTO;

public class GradeInfo
{
    [Required]
    public Id PropertyId { get; set; } = null!;
    
    [Required]
    public string GradeName { get; set; } = null!;
    
    public string? GradeNameAlternate { get; set; }
    
    public List<Id>? PositionIds { get; set; }
}
