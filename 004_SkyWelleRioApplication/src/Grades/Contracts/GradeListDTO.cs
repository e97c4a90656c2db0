/*
 * Grade row for a list: property, grade id, name and a positions count that defaults to zero.
 */
using Newtonsoft.Json;

namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class GradeListDTO
    {
        public int PropertyId { get; set; }
        public int GradeId { get; set; }
        public string GradeName { get; set; } = null;
        public int PositionsCount { get; set; } = 0;
    }
}
