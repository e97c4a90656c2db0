/*
 * Row shape for level lists, like ProficiencyLevelDTO without the alternate name, color kept as a
 * string.
 */
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    public class ProficiencyLevelListDTO
    {
        public int PropertyId { get; set; }
        public int LevelId { get; set; }
        public string LevelName { get; set; } = null;
        public int LevelNumber { get; set; }
        public string Color { get; set; } = null;
    }
}
