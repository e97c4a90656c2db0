/*
 * Carries a property id, an appraisal method and load options for fetching basic question details;
 * LoadOptions starts null and must be set.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Questions.Contracts
{
    public class GetQuestionsBasicDetailsRequest
    {
        public int PropertyId { get; set; }
        public BasicLoadOptions LoadOptions { get; set; } = null!;
        public AppraisalMethods AppraisalMethod { get; set; }
    }
}
