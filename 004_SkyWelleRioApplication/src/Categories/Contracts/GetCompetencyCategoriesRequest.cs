/*
 * Carries the id of the property whose categories are requested.
 */
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Categories.Contracts
{
    public class GetCompetencyCategoriesRequest
    {
        public int PropertyId { get; set; }
    }
}
