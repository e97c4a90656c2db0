/*
 * Validates an employee-profiles query with FluentValidation. The property id must be non-null and
 * form an Id value object, and the admin unit id gets the same value-object check only when it is
 * set. State, sort direction and sort field must be non-null and defined enum members, and each
 * joining and termination date range must run forwards.
 */
using FluentValidation;
using Sky.WelleRio.Application.Employees.Contracts;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Employees.Contracts;

public class GetEmployeeProfilesRequestValidator : AbstractValidator<GetEmployeeProfilesRequest>
{
    public GetEmployeeProfilesRequestValidator()
    {
        // Under Stop, each rule halts at its first failing check, so a field that fails NotNull
        // never reaches its value-object or enum check.
        RuleLevelCascadeMode = CascadeMode.Stop;

        CustomValidators.NotEmpty(RuleFor(x => x));

        CustomValidators
            .NotNull(RuleFor(x => x.PropertyId))
            .MustBeValueObject(id => Id.Create(id, nameof(GetEmployeeProfilesRequest.PropertyId)));


        // The When guard means id!.Value is read only when a value exists, so it cannot throw.
        RuleFor(x => x.AdminUnitId)
            .MustBeValueObject(id => Id.Create(id!.Value, nameof(GetEmployeeProfilesRequest.AdminUnitId)))
            .When(x => x.AdminUnitId.HasValue);

        CustomValidators.NotNull(RuleFor(x => x.EmployeeState))
            .IsInEnum();

        CustomValidators.NotNull(RuleFor(x => x.SortDirection))
            .IsInEnum();

        CustomValidators.NotNull(RuleFor(x => x.SortBy))
            .IsInEnum();

        // The range is checked from both ends, so a start after its end reports two errors, one on
        // each bound; a range missing either bound passes.
        RuleFor(x => x.FromJoiningDate)
            .LessThanOrEqualTo(x => x.ToJoiningDate)
            .When(x => x.FromJoiningDate.HasValue && x.ToJoiningDate.HasValue);

        RuleFor(x => x.ToJoiningDate)
            .GreaterThanOrEqualTo(x => x.FromJoiningDate)
            .When(x => x.FromJoiningDate.HasValue && x.ToJoiningDate.HasValue);

        RuleFor(x => x.FromTerminationDate)
            .LessThanOrEqualTo(x => x.ToTerminationDate)
            .When(x => x.FromTerminationDate.HasValue && x.ToTerminationDate.HasValue);

        RuleFor(x => x.ToTerminationDate)
            .GreaterThanOrEqualTo(x => x.FromTerminationDate)
            .When(x => x.FromTerminationDate.HasValue && x.ToTerminationDate.HasValue);

        // Load options are optional; when given they are passed to their own validator.
        RuleFor(x => x.LoadOptions)
            .SetValidator(new BasicLoadOptionsValidator())
            .When(x => x.LoadOptions != null);
    }
}
