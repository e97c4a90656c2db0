/*
 * Identifies one level of a property by its level number.
 */
namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    public class GetBasicDetailsByLevelNumberRequest
    {
        public int PropertyId { get; set; }
        public int LevelNumber { get; set; }
    }
}
