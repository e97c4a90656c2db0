/*
 * Checks the optional category and competency ids of a competencies-by-category request by
 * building an Id value object from each; a null id skips its check.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class GetAppraisalCompetenciesByCategoryRequestValidator 
    : AbstractValidator<GetAppraisalCompetenciesByCategoryRequest>
{
    public GetAppraisalCompetenciesByCategoryRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        When(
            x => x.CategoryId is not null,
            () => RuleFor(_ => _.CategoryId)
                .MustBeValueObject(id => Id.Create(id!.GetValueOrDefault(), "CategoryId"))
        );

        When(
            x => x.CompetencyId is not null,
            () => RuleFor(_ => _.CompetencyId)
                .MustBeValueObject(id => Id.Create(id!.GetValueOrDefault(), "CompetencyId"))
        );
    }
}
