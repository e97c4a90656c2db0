/*
 * Models an appraisal rule that stores which appraisees a rule covers and who appraises them, and
 * builds or changes it only after ValidateRule accepts an AppraisalRuleInfo. Factory.Create and
 * UpdateAppraisalRule both validate first, then copy the plain fields and map each of the
 * position, appraisee-employee and grade keys into one of two properties according to its KeyType.
 * The appraiser is given either as an employee (number plus property) or as a designation with an
 * admin-unit level, and validation rejects setting both. The static methods at the end build the
 * Error values returned for rule-number, condition and option clashes.
 */
using System.ComponentModel.DataAnnotations;
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.AppraisalRules;



public class AppraisalRule : AggregateRoot
{
    /// <summary>
    /// The parameterless constructor leaves every property at its default; Factory.Create uses the
    /// three-argument constructor instead.
    /// </summary>
    private AppraisalRule()
    {
    }

    private AppraisalRule(Id propertyId, Id ruleId, int ruleNumber)
    {
        PropertyId = propertyId;
        RuleId = ruleId;
        RuleNumber = ruleNumber;
    }

    public Id PropertyId { get; private set; }
    public Id RuleId { get; private set; }
    public int RuleNumber { get; private set; }
    public Id? AdminUnitId { get; private set; }
    public Id? PositionId { get; private set; }
    public Id? PositionCollectionId { get; private set; }
    public Id? PositionStateId { get; private set; }
    public Id? GradeId { get; private set; }
    public Id? GradeCollectionId { get; private set; }
    public Id? EmployeeCollectionId { get; private set; }
    [MaxLength(6)] public string? AppraiseeEmployeeNumber { get; private set; }
    public Id? AppraiserPropertyId { get; private set; }
    [MaxLength(6)] public string? AppraiserEmployeeNumber { get; private set; }
    public int? AdminUnitLevelNumber { get; private set; }
    public Id? DesignationId { get; private set; }


    /// <summary>
    /// When ValidateRule fails, its error is returned unchanged and the rule is left untouched.
    /// Otherwise every condition property is overwritten and true is returned. RuleNumber, RuleId
    /// and PropertyId are never changed here.
    /// </summary>
    public Result<bool, Error> UpdateAppraisalRule(AppraisalRuleInfo appraiserRuleInfo)
    {
        var validation = ValidateRule(appraiserRuleInfo);
        if (validation.IsFailure)
            return validation.Error;

        PositionStateId = appraiserRuleInfo.PositionStateId;
        AdminUnitId = appraiserRuleInfo.AdminUnitId;
        AdminUnitLevelNumber = appraiserRuleInfo.AdminUnitLevelNumber;
        DesignationId = appraiserRuleInfo.DesignationId;
        AppraiserPropertyId = appraiserRuleInfo.AppraiserPropertyId;
        AppraiserEmployeeNumber = appraiserRuleInfo.AppraiserEmployeeNumber;


        // Both position properties are cleared before mapping, so a rule whose key moved from
        // collection to individual, or was removed, keeps no stale value. A null key, or a type
        // that is neither Collection nor Individual, leaves both null.
        PositionId = null;
        PositionCollectionId = null;
        if (appraiserRuleInfo.PositionKey?.Type == KeyType.Collection)
            PositionCollectionId = Id.Of(appraiserRuleInfo.PositionKey.Key);
        else if (appraiserRuleInfo.PositionKey?.Type == KeyType.Individual)
            PositionId = Id.Of(appraiserRuleInfo.PositionKey.Key);


        AppraiseeEmployeeNumber = null;
        EmployeeCollectionId = null;

        // A collection key is parsed with int.Parse, so a non-numeric key throws FormatException
        // rather than producing an Error result. An individual key is kept as the raw employee
        // number string.
        if (appraiserRuleInfo.AppraiseeEmployeeKey?.Type == KeyType.Collection)
            EmployeeCollectionId = Id.Of(int.Parse(appraiserRuleInfo.AppraiseeEmployeeKey.Key));
        else if (appraiserRuleInfo.AppraiseeEmployeeKey?.Type == KeyType.Individual)
            AppraiseeEmployeeNumber = appraiserRuleInfo.AppraiseeEmployeeKey.Key;

        // Grades follow the same clear-then-set pattern as positions.
        GradeId = null;
        GradeCollectionId = null;
        if (appraiserRuleInfo.GradeKey?.Type == KeyType.Collection)
            GradeCollectionId = Id.Of(appraiserRuleInfo.GradeKey.Key);
        else if (appraiserRuleInfo.GradeKey?.Type == KeyType.Individual)
            GradeId = Id.Of(appraiserRuleInfo.GradeKey.Key);

        return true;
    }


    /// <summary>
    /// Accepts the info only when exactly one appraiser option is complete: the employee pair or
    /// the level-and-designation pair. For example, number "000123" with AppraiserPropertyId null
    /// fails with ValueRequired for AppraiserPropertyId. Both employee values plus
    /// AdminUnitLevelNumber 2 fails with OneOfAppraiserOptionsCanBeSelected.
    /// </summary>
    public static Result<bool, Error> ValidateRule(AppraisalRuleInfo appraiserRuleInfo)
    {
        // Starting either half of the employee option requires the other half and forbids both
        // designation-option values.
        if (appraiserRuleInfo.AppraiserEmployeeNumber is not null ||
            appraiserRuleInfo.AppraiserPropertyId != null)
        {
            if (appraiserRuleInfo.AppraiserEmployeeNumber == null)
                return Error.ValueRequired("AppraiserEmployeeNumber", nameof(AppraiserEmployeeNumber));
            
            if (appraiserRuleInfo.AppraiserPropertyId == null)
                return Error.ValueRequired("AppraiserPropertyId", nameof(AppraiserPropertyId));
            
            if (appraiserRuleInfo.AdminUnitLevelNumber.HasValue)
                return OneOfAppraiserOptionsCanBeSelected();

            if (appraiserRuleInfo.DesignationId != null)
                return OneOfAppraiserOptionsCanBeSelected();
        }


        // This mirrors the employee check: AdminUnitLevelNumber 2 with DesignationId null fails
        // with ValueRequired for DesignationId, and any employee value fails as a second option.
        if (appraiserRuleInfo.AdminUnitLevelNumber.HasValue || appraiserRuleInfo.DesignationId != null)
        {
            if (!appraiserRuleInfo.AdminUnitLevelNumber.HasValue)
                return Error.ValueRequired("AdminUnitLevelNumber", nameof(AdminUnitLevelNumber));

            if (appraiserRuleInfo.DesignationId == null)
                return Error.ValueRequired("DesignationId", nameof(DesignationId));

            if (appraiserRuleInfo.AppraiserEmployeeNumber != null)
                return OneOfAppraiserOptionsCanBeSelected();

            if (appraiserRuleInfo.AppraiserPropertyId != null)
                return OneOfAppraiserOptionsCanBeSelected();
        }


        // All four appraiser values null means no option was chosen. The else branch therefore
        // runs only once an appraiser option is present.
        if (!appraiserRuleInfo.AdminUnitLevelNumber.HasValue &&
            appraiserRuleInfo.DesignationId == null &&
            appraiserRuleInfo.AppraiserEmployeeNumber == null &&
            appraiserRuleInfo.AppraiserPropertyId == null)
            return OneOfAppraiserOptionsShouldBeSelected();

        else if (appraiserRuleInfo.AppraiseeEmployeeKey is not null)
        {
            // An appraisee employee key excludes every organizational filter. Admin unit, position
            // state, grade key or position key alongside it fails with
            // OneOfAppraiseeOptionsCanBeSelected.
            if ((appraiserRuleInfo.AdminUnitId != null ||
                 appraiserRuleInfo.PositionStateId != null ||
                 appraiserRuleInfo.GradeKey is not null)
                || appraiserRuleInfo.PositionKey is not null)
                return OneOfAppraiseeOptionsCanBeSelected();
        }


        return true;
    }


    /// <summary>
    /// The number is set without any range or uniqueness check; InvalidRuleNumber and
    /// RuleCantBeMovedToSameRuleNumber only build errors and enforce nothing themselves.
    /// </summary>
    public void UpdateRuleNumber(int ruleNumber)
    {
        RuleNumber = ruleNumber;
    }


    /// <summary>
    /// The number is passed as an ExceptionKeyword to go with the {0} placeholder in the message.
    /// </summary>
    public static Error RuleCantBeMovedToSameRuleNumber(int ruleNumber)
    {
        return new Error(nameof(RuleNumber), "Rule cannot be moved to same rule number: {0}",
            [new ExceptionKeyword(ruleNumber)]);
    }

    public static Error InvalidRuleNumber(int ruleNumber)
    {
        return new Error(nameof(RuleNumber), "Invalid value. a rule number must be {0}",
            [new ExceptionKeyword(ruleNumber)]);
    }

    /// <summary>
    /// The keyword is a string, and the error is keyed on AppraisalRule rather than on a property.
    /// </summary>
    public static Error RuleConditionAlreadyExist(string value)
    {
        return new Error(nameof(AppraisalRule), "Rule condition matches rule number {0} condition",
            new List<ExceptionKeyword> { new ExceptionKeyword(value) });
    }

    /// <summary>
    /// This error and the three after it, including appriaserCantBeEqualappriasee, all use
    /// DesignationId as the error key, whichever field caused them.
    /// </summary>
    public static Error OneOfAppraiserOptionsCanBeSelected()
    {
        return new Error(nameof(DesignationId),
            "One of appraiser options, designation or employee appraiser can be selected");
    }

    public static Error OneOfAppraiserOptionsShouldBeSelected()
    {
        return new Error(nameof(DesignationId),
            "One of appraiser options, designation or employee appraiser should be selected");
    }
    

    public static Error OneOfAppraiseeOptionsCanBeSelected()
    {
        return new Error(nameof(DesignationId),
            "One of appraisee options, Organization or employee appraisal can be selected");
    }

    public static Error appriaserCantBeEqualappriasee()
    {
        return new Error(nameof(DesignationId),
            "Appraiser employee number cannot be same as appraisee");
    }

    /// <summary>
    /// Because the instance is new, the appraisee employee properties start null and need no
    /// clearing as in UpdateAppraisalRule. The mapping otherwise matches that method, so a change
    /// to one mapping has to be made in both.
    /// </summary>
    public static class Factory
    {
        public static Result<AppraisalRule, Error> Create(Id propertyId, Id ruleId, int ruleNumber,
            AppraisalRuleInfo appraiserRuleInfo)
        {
            var validation = AppraisalRule.ValidateRule(appraiserRuleInfo);
            if(validation.IsFailure)
                return validation.Error;
            
            var appraisalRule = new AppraisalRule(propertyId, ruleId, ruleNumber);
                
            appraisalRule.PositionStateId = appraiserRuleInfo.PositionStateId;
            appraisalRule.AdminUnitId = appraiserRuleInfo.AdminUnitId;
            appraisalRule.PositionId = null;
            appraisalRule.PositionCollectionId = null;
            appraisalRule.AdminUnitLevelNumber = appraiserRuleInfo.AdminUnitLevelNumber;
            appraisalRule.DesignationId = appraiserRuleInfo.DesignationId;
            appraisalRule.AppraiserPropertyId = appraiserRuleInfo.AppraiserPropertyId;
            appraisalRule.AppraiserEmployeeNumber = appraiserRuleInfo.AppraiserEmployeeNumber;
                
                
            if (appraiserRuleInfo.PositionKey?.Type == KeyType.Collection)
            {
                appraisalRule.PositionCollectionId = Id.Of(appraiserRuleInfo.PositionKey.Key);
            }
            else if (appraiserRuleInfo.PositionKey?.Type == KeyType.Individual)
            {
                appraisalRule.PositionId = Id.Of(appraiserRuleInfo.PositionKey.Key);
            }


            if (appraiserRuleInfo.AppraiseeEmployeeKey?.Type == KeyType.Collection)
                appraisalRule.EmployeeCollectionId = Id.Of(int.Parse(appraiserRuleInfo.AppraiseeEmployeeKey.Key));
            else if (appraiserRuleInfo.AppraiseeEmployeeKey?.Type == KeyType.Individual)
                appraisalRule.AppraiseeEmployeeNumber = appraiserRuleInfo.AppraiseeEmployeeKey.Key;


            appraisalRule.GradeId = null;
            appraisalRule.GradeCollectionId = null;
            if (appraiserRuleInfo.GradeKey?.Type == KeyType.Collection)
                appraisalRule.GradeCollectionId = Id.Of(appraiserRuleInfo.GradeKey.Key);
            else if (appraiserRuleInfo.GradeKey?.Type == KeyType.Individual)
                appraisalRule.GradeId = Id.Of(appraiserRuleInfo.GradeKey.Key);

            return appraisalRule;
        }
    }
}
