/*
 * Validates a result-sections query: the request and its employee number must be non-null, though
 * an empty number still passes NotNull. An appraisal id is optional and, when given, must build an
 * Id value object.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class GetMyResultSectionsRequestValidator 
    : AbstractValidator<GetMyResultSectionsRequest>
{
    public GetMyResultSectionsRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.EmployeeNumber!)
            .NotNull();

        When(
            x => x.AppraisalId.HasValue,
            () => RuleFor(x => x.AppraisalId)
                .MustBeValueObject(
                    id => Id.Create(id!.Value, "AppraisalId"))
        );
    }
}

public class GetMyResultSectionsRequest
{
    public string EmployeeNumber { get; set; } = null!;
    public int? AppraisalId { get; set; }
}
