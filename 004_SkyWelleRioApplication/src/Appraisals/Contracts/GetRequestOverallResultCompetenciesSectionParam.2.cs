/*
 * Defines the filter for a competencies section of an overall result and its FluentValidation
 * validator. An employee number is required, while the optional category and competency ids are
 * checked only when supplied, and each rule stops at its first failure.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class GetRequestOverallResultCompetenciesSectionParam
{
    public string EmployeeNumber { get; set; } 
    public int? CategoryId { get; set; }
    public int? CompetencyId { get; set; }
}

public class GetRequestOverallResultCompetenciesSectionParamValidator : AbstractValidator<GetRequestOverallResultCompetenciesSectionParam>
{
    public GetRequestOverallResultCompetenciesSectionParamValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x).NotEmpty();

        // The When guard keeps id!.Value from running on a null id, where reading Value would
        // throw; the property name is passed to Id.Create along with the value.
        RuleFor(x => x.CategoryId)
            .MustBeValueObject(id => Id.Create(id!.Value, nameof(GetRequestOverallResultCompetenciesSectionParam.CategoryId)))
            .When(x => x.CategoryId.HasValue);

        RuleFor(x => x.CompetencyId)
            .MustBeValueObject(id => Id.Create(id!.Value, nameof(GetRequestOverallResultCompetenciesSectionParam.CompetencyId)))
            .When(x => x.CompetencyId.HasValue);

        RuleFor(x => x.EmployeeNumber)
            .NotNull();
    }
}
