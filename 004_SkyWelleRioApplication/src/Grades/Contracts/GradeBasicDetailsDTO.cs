/*
 * Grade id and name pair; the id defaults to 0 and the name to null.
 */
namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class GradeBasicDetailsDTO
    {
        public int GradeId { get; set; } = 0;
        public string GradeName { get; set; } = null;
    }
}
