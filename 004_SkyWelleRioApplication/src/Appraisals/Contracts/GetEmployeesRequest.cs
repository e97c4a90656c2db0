/*
 * Validates an employee-list filter in which every field is optional. An admin unit id, if given,
 * must be positive, so 0 or -3 fail while null passes. Position and grade keys work in pairs: a
 * set Type needs a non-empty, positive Key, and a set Key needs a non-empty Type; a null key
 * object skips both rules. A given position state must be a defined enum value.
 */
using FluentValidation;
using Sky.NetCore.Model;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class GetEmployeesRequestValidator : AbstractValidator<GetEmployeesRequest>
{
    public GetEmployeesRequestValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        When(
            x => x.AdminUnitId is not null,
            () => RuleFor(x => x.AdminUnitId)
                .NotNull()
                .GreaterThan(0)
        );

        When(
            x => x.PositionKey?.Type is not null,
            () => RuleFor(x => x.PositionKey.Key).NotEmpty().GreaterThan(0)
        );

        When(
            x => x.GradeKey?.Type is not null,
            () => RuleFor(x => x.GradeKey.Key).NotEmpty().GreaterThan(0)
        );
            
        When(
            x => x.PositionKey?.Key is not null,
            () => RuleFor(x => x.PositionKey.Type).NotEmpty()
        );

        When(
            x => x.GradeKey?.Key is not null,
            () => RuleFor(x => x.GradeKey.Type).NotEmpty()
        );

        When(
            x => x.PositionState.HasValue,
            () => RuleFor(x => x.PositionState)
                .NotNull().IsInEnum()
        );
    }
}

public class GetEmployeesRequest
{
    public int? AdminUnitId { get; set; }

    public CollectionItemKey<int> PositionKey { get; set; }
    public CollectionItemKey<int> GradeKey { get; set; }

    public PositionStates? PositionState { get; set; }
}
