/*
 * Validates the my-appraisal-tasks query: the request must be present, and a supplied task state
 * must be a defined enum member, so an undefined cast number fails while null passes.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class MyAppraisalTasksRequestValidator 
    : AbstractValidator<GetMyAppraisalTasksRequest>
{
    public MyAppraisalTasksRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        When(
            x => x.TaskState.HasValue,
            () => RuleFor(x => x.TaskState!.Value)
                .IsInEnum()
        );
    }
}

public class GetMyAppraisalTasksRequest
{
    public TaskState? TaskState { get; set; }
    public string? SearchValue { get; set; }
}
