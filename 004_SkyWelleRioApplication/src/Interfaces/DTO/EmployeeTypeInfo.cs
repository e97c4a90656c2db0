/*
 * Holds a new employee type's property Id, name and alternate name, each marked Required for
 * data-annotation validation.
 */
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Application.Interfaces.DTO;

public class EmployeeTypeInfo
{
    [Required]
    public Id PropertyId { get; set; } = null!;
    
    [Required]
    public string EmployeeTypeName { get; set; } = null!;
    
    [Required]
    public string? EmployeeTypeNameAlternate { get; set; }
}
