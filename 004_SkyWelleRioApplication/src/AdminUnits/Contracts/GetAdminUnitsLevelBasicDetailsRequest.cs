/*
 * Defines the request for admin unit level details of one property and a validator that checks its
 * property id.
 */
using FluentValidation;
using Sky.WelleRio.Resources;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.AdminUnits.Contracts
{
  public class GetAdminUnitsLevelBasicDetailsRequest
  {
    public int PropertyId { get; set; }
  }

  public class GetAdminUnitsLevelBasicDetailsRequestValidator : AbstractValidator<GetAdminUnitsLevelBasicDetailsRequest>
  {
    public GetAdminUnitsLevelBasicDetailsRequestValidator()
    {
      // Each rule stops at its first failing check, so the Id.Create check runs only after NotNull
      // passes.
      RuleLevelCascadeMode = CascadeMode.Stop;

      RuleFor(x => x).NotEmpty();

      RuleFor(x => x.PropertyId)
      .NotNull()
      .MustBeValueObject(id => Id.Create(id, nameof(Resource.PropertyId)));
    }
  }
}
