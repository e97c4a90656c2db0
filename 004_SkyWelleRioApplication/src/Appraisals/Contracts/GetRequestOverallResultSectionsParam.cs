/*
 * Carries the employee number for the overall result sections query; the validator rejects a null
 * object or null number but still accepts an empty string.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class GetRequestOverallResultSectionsParam
{
    public string EmployeeNumber { get; set; }
}

public class GetRequestOverallResultSectionsParamValidator : AbstractValidator<GetRequestOverallResultSectionsParam>
{
    public GetRequestOverallResultSectionsParamValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x).NotEmpty();

        RuleFor(x => x.EmployeeNumber)
        .NotNull();
    }
}
