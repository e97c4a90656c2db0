/*
 * Value object describing one appraisal rule. It covers the admin unit, the position, grade and
 * appraisee keys, the position state, the appraiser's property and employee number, an optional
 * admin unit level and a designation. Create is the only way to build it, and it wraps the private
 * constructor in a Result. Equality is defined over a subset of the fields.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.AppraisalRules;

public class AppraisalRuleInfo : ValueObject
{
    private AppraisalRuleInfo(Id adminUnitId, CollectionItemKey<int> position, CollectionItemKey<int> grade,
        Id positionStateId,
        CollectionItemKey<string> appraiseeEmployeeKey,
        Id appraiserPropertyId, string appraiserEmployeeNumber, int? adminUnitLevelNumber, Id designationId)
    {
        AdminUnitId = adminUnitId;
        PositionKey = position;
        GradeKey = grade;
        PositionStateId = positionStateId;
        AppraiserPropertyId = appraiserPropertyId;
        AppraiserEmployeeNumber = appraiserEmployeeNumber;
        AdminUnitLevelNumber = adminUnitLevelNumber;
        AppraiseeEmployeeKey = appraiseeEmployeeKey;
        DesignationId = designationId;
    }

    public Id AdminUnitId { get; private set; }
    public CollectionItemKey<int> PositionKey { get; private set; }
    public CollectionItemKey<int> GradeKey { get; private set; }
    public CollectionItemKey<string> AppraiseeEmployeeKey { get; private set; }
    public Id PositionStateId { get; private set; }
    public Id AppraiserPropertyId { get; private set; }
    /// <summary>
    /// Non-nullable, but neither Create nor the constructor rejects null or blank values.
    /// </summary>
    public string AppraiserEmployeeNumber { get; private set; }
    public int? AdminUnitLevelNumber { get; private set; }
    public Id DesignationId { get; private set; }

    /// <summary>
    /// Performs no validation, so it always returns a successful result holding the given values.
    /// </summary>
    public static CSharpFunctionalExtensions.Result<AppraisalRuleInfo, Sky.NetCore.Exception.Error> Create(Id adminUnitId,
        CollectionItemKey<int> position, CollectionItemKey<int> grade,
        Id positionStateId,
        CollectionItemKey<string> appraiseeEmployeeKey,
        Id appraiserPropertyId, string appraiserEmployeeNumber, int? adminUnitLevelNumber, Id designationId)
    {
        return new AppraisalRuleInfo(adminUnitId, position, grade, positionStateId, appraiseeEmployeeKey,
            appraiserPropertyId,
            appraiserEmployeeNumber, adminUnitLevelNumber, designationId);
    }

    /// <summary>
    /// PositionKey, GradeKey and AppraiseeEmployeeKey are left out of this list. Two rules that
    /// differ only in those keys therefore compare equal.
    /// </summary>
    protected override IEnumerable<IComparable> GetEqualityComponents()
    {
        yield return AdminUnitId;
        yield return PositionStateId;
        yield return AppraiserPropertyId;
        yield return AppraiserEmployeeNumber;
        // Nullable, so two rules with no level number compare equal on this component.
        yield return AdminUnitLevelNumber;
        yield return DesignationId;
    }
}
