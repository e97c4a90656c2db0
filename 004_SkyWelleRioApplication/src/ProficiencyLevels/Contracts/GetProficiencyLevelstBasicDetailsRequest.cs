/*
 * Names only the property whose levels' basic details are requested.
 */
namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    public class GetProficiencyLevelstBasicDetailsRequest
    {
        public int PropertyId { get; set; }
    }
}
