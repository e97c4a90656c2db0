/*
 * Request and validator for listing a property's competency rules. The request carries the
 * property id and a BasicLoadOptions object.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.CompetencyRules.Contracts
{
    public class GetCompetencyRulesRequest
    {
        public int PropertyId { get; set; }
        public BasicLoadOptions LoadOptions { get; set; } = null;
    }

    public class GetCompetencyRulesRequestValidator : AbstractValidator<GetCompetencyRulesRequest>
    {
        public GetCompetencyRulesRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.PropertyId).NotNull()
                .MustBeValueObject(id => Id.Create(id, nameof(GetCompetencyRulesRequest.PropertyId)));

            // LoadOptions defaults to null and must be set. With cascade Stop, a null value
            // reports NotNull and skips BasicLoadOptionsValidator.
            RuleFor(x => x.LoadOptions).NotNull()
                .SetValidator(new BasicLoadOptionsValidator());
        }
    }
}
