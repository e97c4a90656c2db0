/*
 * Carries only a grade's display name, as listed in PositionDTO.Grades.
 */
namespace Sky.WelleRio.Application.Positions.Contracts;

public class GradeBasicViewDTO
{
    public string GradeName { get; set; } = null!;
}
