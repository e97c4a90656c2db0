/*
 * Defines the request for basic admin unit details of one property, with an optional active
 * filter, and a validator that checks only the property id.
 */
using FluentValidation;
using Sky.WelleRio.Resources;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.AdminUnits.Contracts
{
  public class GetAdminUnitsBasicDetailsRequest
  {
    public int PropertyId { get; set; }

    public bool? IsActive { get; set; }
  }

  public class GetAdminUnitsBasicDetailsRequestValidator : AbstractValidator<GetAdminUnitsBasicDetailsRequest>
  {
    public GetAdminUnitsBasicDetailsRequestValidator()
    {
      RuleLevelCascadeMode = CascadeMode.Stop;

      RuleFor(x => x).NotEmpty();

      // PropertyId is a non-nullable int, so NotNull always passes, and validity rests on
      // Id.Create accepting the value.
      RuleFor(x => x.PropertyId)
      .NotNull()
      .MustBeValueObject(id => Id.Create(id, nameof(Resource.PropertyId)));
    }
  }
}
