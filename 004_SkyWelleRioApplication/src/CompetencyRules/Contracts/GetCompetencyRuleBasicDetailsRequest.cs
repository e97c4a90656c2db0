/*
 * Request and validator for reading one rule's basic details, addressed by PropertyId and
 * RuleNumber.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.CompetencyRules.Contracts
{
    public class GetCompetencyRuleBasicDetailsRequest
    {
        public int PropertyId { get; set; }
        public int RuleNumber { get; set; }
    }

    public class GetCompetencyRuleBasicDetailsRequestValidator : AbstractValidator<GetCompetencyRuleBasicDetailsRequest>
    {
        public GetCompetencyRuleBasicDetailsRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            // Because both properties are plain ints, the checks that can fail are Id.Create for
            // PropertyId and GreaterThan(0) for RuleNumber. RuleNumber 0 fails.
            RuleFor(x => x.PropertyId).NotNull()
                .MustBeValueObject(id => Id.Create(id, nameof(GetCompetencyRuleBasicDetailsRequest.PropertyId)));

            RuleFor(x => x.RuleNumber).NotNull()
                .GreaterThan(0);
        }
    }
}
