/*
 * Validates the my-appraisal-requests query only for being present; the optional search value may
 * be null or any string.
 */
using FluentValidation;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class GetMyAppraisalRequestsRequestValidator 
    : AbstractValidator<GetMyAppraisalRequestsRequest>
{
    public GetMyAppraisalRequestsRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();
    }
}

public class GetMyAppraisalRequestsRequest
{
    public string? SearchValue { get; set; }
}
