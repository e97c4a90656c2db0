/*
 * Minimal view of a level: its ids, name and color, without number or alternate name.
 */
namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    public class ProficiencyLevelsBasicDetailsDTO
    {
        public int PropertyId { get; set; }
        public int LevelId { get; set; }
        public string LevelName { get; set; } = null;       
        public string Color { get; set; } = null;
    }
}
