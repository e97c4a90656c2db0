/*
 * Query for an overall score by employee number and an optional appraisal id, both checked by the
 * validator.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class GetRequestOverallScore
{
    public int? AppraisalId { get; set; }
    public string EmployeeNumber { get; set; } 
}

public class GetRequestOverallScoreValidator : AbstractValidator<GetRequestOverallScore>
{
    public GetRequestOverallScoreValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x).NotEmpty();

        RuleFor(x => x.EmployeeNumber)
            .NotNull();

        // Without the When guard, a null AppraisalId would throw at id!.Value instead of failing
        // validation.
        RuleFor(x => x.AppraisalId)
            .MustBeValueObject(id => Id.Create(id!.Value, nameof(GetRequestOverallScore.AppraisalId)))
            .When(x => x.AppraisalId.HasValue);
    }
}
