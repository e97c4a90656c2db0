/*
 * Pairs an admin unit level number with that level's name.
 */
namespace Sky.WelleRio.Application.AdminUnits.Contracts
{
  public class AdminUnitLevelBasicDetailsDTO
  {
    public int LevelNumber { get; set; }

    public string LevelName { get; set; }
  }
}
