/*
 * Defines the request for admin units with employee counts, with an optional employee state
 * filter, and its validator.
 */
using FluentValidation;
using Sky.WelleRio.Application.Employees.Contracts;

namespace Sky.WelleRio.Application.AdminUnits.Contracts
{
  public class GetAdminUnitsWithEmployeeCountRequest
  {
    public int PropertyId { get; set; }

    public EmployeeState? EmployeeState { get; set; }
  }

  public class GetAdminUnitsMainDetailsRequestRequestValidator : AbstractValidator<GetAdminUnitsWithEmployeeCountRequest>
  {
    public GetAdminUnitsMainDetailsRequestRequestValidator()
    {
      RuleLevelCascadeMode = CascadeMode.Stop;

      // PropertyId is an int, so the When condition always holds, and 0 or a negative id fails
      // GreaterThan.
      RuleFor(x => x.PropertyId)
        .NotNull()
        .GreaterThan(0)
        .When(x => x.PropertyId != null);

      // When covers the whole chain, so a null EmployeeState passes, while a set value must be a
      // defined member; for example (EmployeeState)99 fails IsInEnum.
      RuleFor(x => x.EmployeeState)
          .NotNull()
          .IsInEnum()
          .When(x => x.EmployeeState.HasValue);
    }
  }
}
