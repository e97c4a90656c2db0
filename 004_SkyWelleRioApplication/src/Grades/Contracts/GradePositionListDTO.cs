/*
 * Position row holding only its name, which is null by default.
 */
namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class GradePositionListDTO
    {
        public string PositionName { get; set; } = null;
    }
}
