/*
 * Carries property data between callers and the application layer as plain DTOs, and checks the
 * three update requests with FluentValidation validators before they are used. Each validator sets
 * RuleLevelCascadeMode to Stop, so within one rule the first failing check ends that rule and
 * later checks on the same property are not reported. UpdatePropertyRequestValidator hands the
 * nested preferences to PropertyPreferencesUpdateValidator, so one validation run covers both
 * objects.
 */
using System.Collections.Generic;
using FluentValidation;
using Sky.WelleRio.Application.OverallRatings.Contracts;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Properties.Contracts;

/// <summary>
/// Read-side shape of a property; its preferences come as a nested PropertyPreferencesDTO rather
/// than as flat fields.
/// </summary>
public class PropertyDTO
{
    public string PropertyCode { get; set; }
    public string PropertyName { get; set; }
    public string? PropertyNameAlternate { get; set; }
    public string PropertySymbol { get; set; }
    public string? Logo { get; set; }
    public PropertyPreferencesDTO PropertyPreferences { get; set; }
}

public class PropertyPreferencesDTO
{
    public int DefaultPageSize { get; set; }
    public string TimeZoneId { get; set; }
    public string TimeZoneName { get; set; }
}

public class PropertyListDTO
{
    public int PropertyId { get; set; }
    public string PropertyName { get; set; }
    public string? Logo { get; set; }
}

public class PropertySummaryDTO
{
    public string PropertyName { get; set; }
    public string PropertySymbol { get; set; }
}

public class TimeZoneDTO
{
    public string TimeZoneId { get; set; }
    public string TimeZoneName { get; set; }
}

/// <summary>
/// The entries in OverallRatings are checked only when OverallRatingMode is not ScoreOnly, as set
/// up in UpdateAppraisalSetupRequestValidator.
/// </summary>
public class UpdateAppraisalSetupRequest
{
    public int PostingRoleId { get; set; }
    public OverallRatingModes OverallRatingMode { get; set; }
    public bool AutoAcceptApprisal { get; set; }
    public List<OverallRating> OverallRatings { get; set; }
}

public class OverallRating
{
    public string OverallRatingName { get; set; }
    public string OverallRatingNameAlternate { get; set; }
    public int OverallRatingLimit { get; set; }
    public string Color { get; set; }
}

public class UpdateCompetencySetupRequest
{
    public bool UseCompetencyCategory { get; set; }
    public Competencies.Contracts.WeighingMethods WeighingMethod { get; set; }
    public int RatingScaleId { get; set; }
}

public class UpdatePropertyRequest
{
    public string PropertyNameAlternate { get; set; }
    public string PropertySymbol { get; set; }
    public string? Logo { get; set; }
    public string? LogoType { get; set; }
    public PropertyPreferencesUpdate PropertyPreferences { get; set; }
}

public class PropertyPreferencesUpdate
{
    public int DefaultPageSize { get; set; }
    public string TimeZoneId { get; set; }
}



public class UpdateAppraisalSetupRequestValidator : AbstractValidator<UpdateAppraisalSetupRequest>
{
  public UpdateAppraisalSetupRequestValidator()
  {
    RuleLevelCascadeMode = CascadeMode.Stop;
    RuleFor(x => x).NotEmpty();
    RuleFor(x => x.PostingRoleId).NotEmpty().MustBeValueObject(x => Id.Create(x, "RoleId"));
    // On an enum, NotEmpty rejects the zero-valued member and IsInEnum rejects numbers that match
    // no member.
    RuleFor(x => x.OverallRatingMode).NotEmpty().IsInEnum();
    RuleFor(x => x.OverallRatings);
    // ApplyConditionTo.AllValidators makes the ScoreOnly check below govern every child rule, so
    // in ScoreOnly mode the list entries are not validated at all.
    RuleForEach(x => x.OverallRatings).ChildRules(rate =>
    {
      rate.RuleFor(x => x).NotEmpty();
      // Accepts 1 to 100; a limit of 0 fails NotEmpty and stops there, while 101 fails only at
      // LessThanOrEqualTo.
      rate.RuleFor(x => x.OverallRatingLimit).NotEmpty().GreaterThan(0).LessThanOrEqualTo(100);
      rate.RuleFor(x => x.OverallRatingName).NotEmpty().MaximumLength(20);
      // The alternate name is optional: MaximumLength lets null or empty values through and only
      // caps the length at 20.
      rate.RuleFor(x => x.OverallRatingNameAlternate).MaximumLength(20);
      rate.RuleFor(x => x.Color).NotEmpty().MustBeValueObject(x => Color.Create(x));
    }).When(x => x.OverallRatingMode != OverallRatingModes.ScoreOnly,
      ApplyConditionTo.AllValidators);
  }
}

public class UpdateCompetencySetupRequestValidator:AbstractValidator<UpdateCompetencySetupRequest>
{
  public UpdateCompetencySetupRequestValidator()
  {
    RuleLevelCascadeMode = CascadeMode.Stop;
    RuleFor(x => x).NotEmpty();
    // Same enum rule as the appraisal mode: the zero member and undefined values both fail.
    RuleFor(x => x.WeighingMethod).NotEmpty().IsInEnum();
    RuleFor(x => x.RatingScaleId).NotEmpty().MustBeValueObject(id=>Id.Create(id, "RatingScaleId"));
  }
}


public class UpdatePropertyRequestValidator : AbstractValidator<UpdatePropertyRequest>
{
  public UpdatePropertyRequestValidator()
  {
    RuleLevelCascadeMode = CascadeMode.Stop;
    RuleFor(x => x).NotEmpty();
    RuleFor(x => x.PropertyNameAlternate).MaximumLength(80);
    // A symbol of six characters fails; one to five characters pass.
    RuleFor(x => x.PropertySymbol).NotEmpty().MaximumLength(5);
    // If PropertyPreferences is null, the child validator is skipped rather than reporting a
    // failure.
    RuleFor(x => x.PropertyPreferences).SetValidator(new PropertyPreferencesUpdateValidator());
  }
}

public class PropertyPreferencesUpdateValidator : AbstractValidator<PropertyPreferencesUpdate>
{
  public PropertyPreferencesUpdateValidator()
  {
    RuleLevelCascadeMode = CascadeMode.Stop;
    RuleFor(x => x).NotEmpty();
    // The page size must be at least 1.
    RuleFor(x => x.DefaultPageSize).NotNull().GreaterThan(0);
    RuleFor(x => x.TimeZoneId).NotEmpty();
  }
}
