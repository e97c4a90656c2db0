/*
 * Bundles the data used to set up an appraisal: employee number, appraiser, form, due date, weight
 * and the per-section details. Create is the only way to build one, and it refuses a due date that
 * is already in the past.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Appraisals;

public class AppraisalInfo : ValueObject
{
    private AppraisalInfo(string employeeNumber, Sky.NetCore.Model.ValueObjects.Id appraiserUserId, Sky.NetCore.Model.ValueObjects.Id formId, DateOnly dueDate, int weight, List<AppraisalSectionInfo> appraisalSectionsInfo)
    {
        EmployeeNumber = employeeNumber;
        AppraiserUserId = appraiserUserId;
        DueDate = dueDate;
        FormId = formId;
        Weight = weight;
        AppraisalSectionsInfo = appraisalSectionsInfo;
    }

    public string EmployeeNumber { get; private set; } = default!;
    public Sky.NetCore.Model.ValueObjects.Id AppraiserUserId { get; private set; } = default!;
    public Sky.NetCore.Model.ValueObjects.Id FormId { get; private set; } = default!;
    public DateOnly DueDate { get; private set; }
    public int Weight { get; private set; }
    public List<AppraisalSectionInfo> AppraisalSectionsInfo { get; private set; } = default!;

    /// <summary>
    /// Weight and the section list are left out, so two infos that differ only there still compare
    /// equal.
    /// </summary>
    protected override IEnumerable<IComparable> GetEqualityComponents()
    {
        yield return EmployeeNumber;
        yield return AppraiserUserId;
        yield return FormId;
        yield return DueDate;
    }

    public static Result<AppraisalInfo, Error> Create(string employeeNumber, Sky.NetCore.Model.ValueObjects.Id appraiserUserId, Sky.NetCore.Model.ValueObjects.Id formId,
        DateOnly dueDate, int weight, List<AppraisalSectionInfo> appraisalSectionsInfo)
    {
        // The comparison uses the local date and a strict less-than, so a due date of today passes
        // while yesterday returns InvalidDueDate.
        if (dueDate < DateOnly.FromDateTime(DateTime.Now))
        {
            return Appraisal.InvalidDueDate();
        }

        return new AppraisalInfo(employeeNumber, appraiserUserId, formId, dueDate, weight, appraisalSectionsInfo);
    }
}
