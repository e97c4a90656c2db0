/*
 * Holds a position's name, its optional alternate name, an active flag and its grades' names.
 */
namespace Sky.WelleRio.Application.Positions.Contracts;

public class PositionDTO
{
    public string PositionName { get; set; } = null!;
    public string? PositionAlternateName { get; set; }

    public bool IsActive { get; set; }

    public List<GradeBasicViewDTO> Grades { get; set; }
}
