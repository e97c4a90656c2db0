/*
 * Holds the request and response contracts for appraisal rules, plus FluentValidation validators
 * for the incoming requests. Request classes carry what a caller sends, and the DTO classes return
 * rule data in which most ids or keys are paired with a display name. Each validator sets
 * RuleLevelCascadeMode to Stop, so a property's later checks are skipped once one fails. Each
 * validator also first requires the whole request to be non-empty.
 */
using FluentValidation;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.AppraisalRules.Contracts
{
	public class GetAppraisalRulesRequest
	{
		public int PropertyId { get; set; }
		/// <summary>
		/// The default is null, but GetAppraisalRulesRequestValidator rejects null here and checks
		/// the value with BasicLoadOptionsValidator, so callers have to set it.
		/// </summary>
		public BasicLoadOptions LoadOptions { get; set; } = null;
	}

	public class MoveAppraisalRuleRequest
	{
		/// <summary>
		/// Must be greater than zero, so 0 fails and 1 passes.
		/// </summary>
		public int MoveToRuleNumber { get; set; }
	}

	/// <summary>
	/// Every field is optional, and UpdateAppraisalRuleRequestValidator checks each one only when
	/// it is set. AppraiserEmployeeNumber is the exception: it is required when neither
	/// AdminUnitLevelNumber nor Designation is given.
	/// </summary>
	public class UpdateAppraisalRuleRequest
	{
		public int? AdminUnitId { get; set; }

		public CollectionItemKey<int> PositionKey { get; set; }

		public CollectionItemKey<int> GradeKey { get; set; }

		public CollectionItemKey<string> AppraiseeEmployeeKey { get; set; }

		public PositionStates? PositionState { get; set; }

		public int? AppraiserPropertyId { get; set; }

		public string AppraiserEmployeeNumber { get; set; }

		public int? AdminUnitLevelNumber { get; set; }

		public Designations? Designation { get; set; }
	}


	/// <summary>
	/// Position state and designation are plain int ids here, while UpdateAppraisalRuleRequest
	/// carries them as the PositionStates and Designations enums.
	/// </summary>
	public class AppraisalRuleDTO
	{
		public int PropertyId { get; set; }
		public int RuleNumber { get; set; }

		public int? AdminUnitId { get; set; }
		public string AdminUnitName { get; set; }

		public CollectionItemKey<int> PositionKey { get; set; }
		public string PositionName { get; set; }

		public CollectionItemKey<int> GradeKey { get; set; }

		public string GradeName { get; set; }

		public int? PositionStateId { get; set; }
		public string PositionStateName { get; set; }

		public CollectionItemKey<string> AppraiseeKey { get; set; }

		public string AppraiseeName { get; set; }

		public int? AppraiserPropertyId { get; set; }
		public string AppraiserEmployeeNumber { get; set; }

		public string AppraiserEmployeeName { get; set; }

		public int? AdminUnitLevelNumber { get; set; }
		public string AdminUnitLevelName { get; set; }

		public int? DesignationId { get; set; }
		public string DesignationName { get; set; }
	}

	public class DesignationDTO
	{
		public int DesignationId { get; set; }
		public string DesignationName { get; set; }
	}

	public class AppraisalRuleMainDetailsDTO
	{
		public int PropertyId { get; set; }
		public int RuleId { get; set; }
		public string AdminUnitName { get; set; }
		public string PositionName { get; set; }
		public string PositionCollectionName { get; set; }
		public string GradeName { get; set; }
		public string GradeCollectionName { get; set; }
		public string PositionStateName { get; set; }
		public string AppraiseeName { get; set; }
		public string AppraiseeCollectionName { get; set; }
	}

	public class AppraisalRulesListDTO
	{
		public int PropertyId { get; set; }
		public int RuleId { get; set; }
		public int RuleNumber { get; set; }
		public string AdminUnitName { get; set; }
		public string PositionName { get; set; }
		public string PositionCollectionName { get; set; }
		public string PositionStateName { get; set; }
		public string GradeName { get; set; }
		public string GradeCollectionName { get; set; }
		public string AppraiseeName { get; set; }
		public string AppraiseeCollectionName { get; set; }
		public int? AppraiserPropertyId { get; set; }

		public string AppraiserPropertySymbol { get; set; }
		public string AppraiserEmployeeNumber { get; set; }

		public string AppraiserEmployeeName { get; set; }
		public string AdminUnitLevelName { get; set; }
		public string DesignationName { get; set; }
	}

	public class GetAppraisalRuleMainDetails
	{
		public int PropertyId { get; set; }
		public int RuleNumber { get; set; }
	}

	public class GetAppraisalRuleMainDetailsValidator : AbstractValidator<GetAppraisalRuleMainDetails>
	{
		public GetAppraisalRuleMainDetailsValidator()
		{
			RuleLevelCascadeMode = FluentValidation.CascadeMode.Stop;
			CustomValidators.NotEmpty(RuleFor(x => x));
			// PropertyId has to pass as an Id value object built by Id.Create, and RuleNumber has
			// to be above zero.
			CustomValidators.MustBeValueObject(CustomValidators.NotNull(
				RuleFor(x => x.PropertyId)), id => Id.Create(id, "PropertyId"));
			CustomValidators.GreaterThan(CustomValidators.NotNull(
				RuleFor(x => x.RuleNumber)), 0);
		}
	}

	public class GetAppraisalRulesRequestValidator : AbstractValidator<GetAppraisalRulesRequest>
	{
		public GetAppraisalRulesRequestValidator()
		{
			RuleLevelCascadeMode = FluentValidation.CascadeMode.Stop;
			CustomValidators.NotEmpty(RuleFor(x => x));
			CustomValidators.MustBeValueObject(CustomValidators.NotNull(
				RuleFor(x => x.PropertyId)), id => Id.Create(id, "PropertyId"));
			// When LoadOptions is present, its own fields are validated by the nested
			// BasicLoadOptionsValidator.
			CustomValidators.NotNull(RuleFor(x => x.LoadOptions)).SetValidator(new BasicLoadOptionsValidator());
		}
	}

	public class MoveAppraisalRuleRequestValidator : AbstractValidator<MoveAppraisalRuleRequest>
	{
		public MoveAppraisalRuleRequestValidator()
		{
			RuleLevelCascadeMode = FluentValidation.CascadeMode.Stop;
			CustomValidators.NotEmpty(RuleFor(x => x));
			CustomValidators.GreaterThan(CustomValidators.NotNull(
				RuleFor(x => x.MoveToRuleNumber)), 0);
		}
	}


	public class UpdateAppraisalRuleRequestValidator : AbstractValidator<UpdateAppraisalRuleRequest>
	{
		public UpdateAppraisalRuleRequestValidator()
		{
			RuleLevelCascadeMode = FluentValidation.CascadeMode.Stop;
			CustomValidators.NotEmpty(RuleFor(x => x));

			// Keys are validated only when the key object exists. A present PositionKey or
			// GradeKey needs a non-empty Key above zero, while an appraisee key only needs to be
			// non-empty.
			When(x => x.AdminUnitId.HasValue, () => { DefaultValidatorExtensions.GreaterThan(CustomValidators.NotEmpty(RuleFor(x => x.AdminUnitId)), 0); });
			When(x => x.PositionKey != null, () => { CustomValidators.GreaterThan(CustomValidators.NotEmpty(RuleFor(x => x.PositionKey.Key)), 0); });
			When(x => x.GradeKey != null, () => { CustomValidators.GreaterThan(CustomValidators.NotEmpty(RuleFor(x => x.GradeKey.Key)), 0); });
			When(x => x.AppraiseeEmployeeKey != null, () => { CustomValidators.NotEmpty(RuleFor(x => x.AppraiseeEmployeeKey.Key)); });

			// A key that carries a Key also needs a non-empty Type that is a defined enum value.
			When(x => x.PositionKey?.Key != null, () => { DefaultValidatorExtensions.IsInEnum(CustomValidators.NotEmpty(RuleFor(x => x.PositionKey.Type))); });
			When(x => x.GradeKey?.Key != null, () => { DefaultValidatorExtensions.IsInEnum(CustomValidators.NotEmpty(RuleFor(x => x.GradeKey.Type))); });
			When(x => x.AppraiseeEmployeeKey != null && x.AppraiseeEmployeeKey.Key != null, () => { DefaultValidatorExtensions.IsInEnum(CustomValidators.NotEmpty(RuleFor(x => x.AppraiseeEmployeeKey.Type))); });

			// Optional enum fields, when supplied, must be non-empty and a defined value, so an
			// out-of-range cast integer is rejected.
			When(x => x.PositionState.HasValue, () => { DefaultValidatorExtensions.IsInEnum(CustomValidators.NotEmpty(RuleFor(x => x.PositionState))); });
			When(x => x.Designation.HasValue, () => { DefaultValidatorExtensions.IsInEnum(CustomValidators.NotEmpty(RuleFor(x => x.Designation))); });
			
			// AppraiserPropertyId, when given, must be at least 1, and AdminUnitLevelNumber below
			// follows the same rule.
			When(x => x.AppraiserPropertyId.HasValue, () => { DefaultValidatorExtensions.GreaterThanOrEqualTo(CustomValidators.NotNull(RuleFor(x => x.AppraiserPropertyId)), 1); });
			// Without an admin unit level or a designation, the request has to name the appraiser
			// directly by employee number.
			When(x => !x.AdminUnitLevelNumber.HasValue && !x.Designation.HasValue, () => { CustomValidators.NotNull(RuleFor(x => x.AppraiserEmployeeNumber)); });

			When(x => x.AdminUnitLevelNumber.HasValue, () => { DefaultValidatorExtensions.GreaterThanOrEqualTo(CustomValidators.NotNull(RuleFor(x => x.AdminUnitLevelNumber)), 1); });
		}
	}
}
