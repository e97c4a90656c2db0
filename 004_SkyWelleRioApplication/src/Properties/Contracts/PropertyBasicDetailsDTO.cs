/*
 * A minimal property view holding only the numeric id and the display name.
 */
namespace Sky.WelleRio.Application.Properties.Contracts;

public class PropertyBasicDetailsDTO
{
    public int PropertyId { get; set; }
    public string? PropertyName { get; set; } = null!;
}
