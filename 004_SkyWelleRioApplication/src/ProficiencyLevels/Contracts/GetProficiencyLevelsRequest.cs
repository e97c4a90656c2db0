/*
 * Asks for the levels of one property, shaped by the given load options.
 */
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.ProficiencyLevels.Contracts
{
    public class GetProficiencyLevelsRequest
    {
        public int PropertyId { get; set; }
        public BasicLoadOptions LoadOptions { get; set; } = null;
    }
}
