/*
 * Grade fields for one property: primary and alternate names plus an active flag.
 */
namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class GradeDTO
    {
        public int PropertyId { get; set; }
        public string GradeName { get; set; } = null;
        public string GradeNameAlternate { get; set; } = null;
        public bool IsActive { get; set; }
    }
}
