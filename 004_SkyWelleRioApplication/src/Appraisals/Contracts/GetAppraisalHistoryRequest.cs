/*
 * Defines the appraisal-history query and its validator. A property id and load options are
 * required, while an admin unit id, a date period and a final appraisal state are each validated
 * only when supplied. The request-side DatePeriod is checked twice: its dates must be in order,
 * and it must also convert into the shared DatePeriod value object.
 */
using System.ComponentModel.DataAnnotations;
using CSharpFunctionalExtensions;
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Appraisals.Contracts;

public class GetAppraisalHistoryRequestValidator : AbstractValidator<GetAppraisalHistoryRequest>
{
    public GetAppraisalHistoryRequestValidator()
    {
        // Stop cascade halts each rule at its first failing check, so a null LoadOptions never
        // reaches the nested validator.
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.PropertyId)
            .NotNull()
            .MustBeValueObject(
                id => Id.Create(id, "PropertyId")
            );

        When(
            x => x.AdminUnitId is not null,
            () => RuleFor(x => x.AdminUnitId)
                .NotNull()
                .MustBeValueObject(
                    id => Id.Create(id!.Value, "AdminUnitId")
                )
        );

        When(
            x => x.DatePeriod is not null,
            () =>
            {
                // A From equal to To passes, while a From one day after To fails with the message
                // below.
                RuleFor(x => x.DatePeriod!.FromDate)
                    .LessThanOrEqualTo(x => x.DatePeriod!.ToDate)
                    .WithMessage("To date must be greater than or equal to from date");

                RuleFor(x => x.DatePeriod)
                    .NotNull()
                    .MustBeValueObject(
                        d => Sky.NetCore.Model.ValueObjects.DatePeriod.Create(d!.FromDate, d.ToDate)
                    );
            }
        );

        When(
            x => x.AppraisalState.HasValue,
            () => RuleFor(x => x.AppraisalState!.Value)
                .NotNull().IsInEnum()
        );

        RuleFor(x => x.LoadOptions)
            .NotNull()
            .SetValidator(new BasicLoadOptionsValidator());
    }
}

public class DatePeriod
{
    [Required]
    public DateOnly FromDate { get; set; }
    
    [Required]
    public DateOnly ToDate { get; set; }
}

public class GetAppraisalHistoryRequest
{
    public int PropertyId { get; set; }

    public int? AdminUnitId { get; set; }

    public string? EmployeeNumber { get; set; }

    public DatePeriod? DatePeriod { get; set; } = null;

    public AppraisalFinalState? AppraisalState { get; set; }

    public BasicLoadOptions? LoadOptions { get; set; } = null;
}
