/*
 * Carries what a caller supplies to add a level to a property; its validator requires a name, a
 * positive number and a color.
 */
namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    public class AddProficiencyLevelRequest
    {
        public int PropertyId { get; set; }
        public string LevelName { get; set; } = null;
        public int LevelNumber { get; set; }
        public string LevelNameAlternate { get; set; }
        public string Color { get; set; } = null;
    }
}
