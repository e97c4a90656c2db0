/*
 * Flat output form of one level, with ids as plain ints and the color as a hex string, filled by
 * GetProficiencyLevelById.Data.
 */
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    public class ProficiencyLevelDTO
    {
        public int PropertyId { get; set; }
        public int LevelId { get; set; }
        public string LevelName { get; set; } = null;
        public int LevelNumber { get; set; }
        public string LevelNameAlternate { get; set; }
        public string Color { get; set; } = null;
    }
}
