/*
 * Describes a position under a property by name and optional alternate name, with optional admin
 * unit and grade Id lists and an active flag.
 */
using Sky.NetCore.Model.ValueObjects;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Application.Interfaces.DTO;

public class PositionInfo
{
    [Required]
    public Id PropertyId { get; set; } = null!;
    
    [Required]
    public string PositionName { get; set; } = null!;
    
    public string? PositionNameAlternate { get; set; }
    
    public List<Id>? AdminUnitIds { get; set; }
    
    public List<Id>? GradeIds { get; set; }

    /// <summary>
    /// The explicit false equals the bool default, so a position is inactive unless the caller sets
    /// this flag.
    /// </summary>
    public bool IsActive { get; set; } = false;
}
