/*
 * Editable fields of a level; it carries no property id, level id or level number.
 */
namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    public class UpdateProficiencyLevelRequest
    {
        public string LevelName { get; set; } = null;        
        public string LevelNameAlternate { get; set; }
        public string Color { get; set; } = null;
    }
}
