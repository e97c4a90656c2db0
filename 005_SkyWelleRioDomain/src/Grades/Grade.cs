/*
 * Models a grade that belongs to a property, with a required name, an optional alternate name, an
 * active flag and a sync state. New instances come only from Factory.Create, which validates the
 * names before calling the private constructor. UpdateMainInfo applies the same checks when the
 * names change later. StartSync and SetSynced move SyncStateId between the two SyncState values.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Grades;

public class Grade : AggregateRoot
{

    /// <summary>
    /// Sets only the ids and the name, with no checks, so callers go through Factory.Create, which
    /// validates first.
    /// </summary>
    private Grade(Id propertyId, Id gradeId, string gradeName)
    {
        PropertyId = propertyId;
        GradeId = gradeId;
        GradeName = gradeName;
    }

    /// <summary>
    /// معرف الجهة
    /// </summary>
    public Id PropertyId { get; private set; }

    /// <summary>
    /// معرف الدرجة في واجهة بيان
    /// </summary>
    public Id GradeId { get; private set; }

    [MaxLength(50)]
    public string GradeName { get; private set; } = null!;

    /// <summary>
    /// الاسم البديل
    /// </summary>
    [MaxLength(50)]
    public string? GradeNameAlternate { get; private set; }

    /// <summary>
    /// الحالة
    /// </summary>
    public bool IsActive { get; private set; } = true;

    /// <summary>
    /// حالة التزامن مع النظام الخارجي
    /// </summary>
    public Id SyncStateId { get; private set; } = null!;

    #region Methods 
    /// <summary>
    /// Either failed check returns an Error before any field is written, so the grade is unchanged
    /// on failure. Unlike Create, the alternate name is stored even when isUseAlternateNames is
    /// false: "  A1 " becomes "A1" and whitespace becomes null. GradeName is stored untrimmed.
    /// </summary>
    public Result<bool, Error> UpdateMainInfo(string gradeName, string gradeNameAlternate, bool isUseAlternateNames)
    {
        if (string.IsNullOrWhiteSpace(gradeName))
            return Error.ValueRequired(nameof(GradeName), nameof(GradeName));

        if (isUseAlternateNames && string.IsNullOrWhiteSpace(gradeNameAlternate))
            return Error.ValueRequired(nameof(GradeNameAlternate), nameof(GradeNameAlternate));

        GradeName = gradeName;
        GradeNameAlternate = string.IsNullOrWhiteSpace(gradeNameAlternate) ? null : gradeNameAlternate.Trim();

        return true;
    }
    public void Deactivate()
    {
        IsActive = false;
    }

    public void Activate()
    {
        IsActive = true;
    }

    /// <summary>
    /// Marks the grade as waiting to sync, and SetSynced marks it done. Neither method checks the
    /// current state first.
    /// </summary>
    public void StartSync()
    {
        SyncStateId = SyncState.Pending;
    }

    public void SetSynced()
    {
        SyncStateId = SyncState.Synced;
    }
    #endregion

    public static class Factory
    {
        /// <summary>
        /// The checks match UpdateMainInfo, but the error keys use the parameter names. The
        /// alternate name is applied only when isUseAlternateNames is true, so (false, "B") leaves
        /// GradeNameAlternate null.
        /// </summary>
        public static Result<Grade, Error> Create(Id propertyId, Id gradeId, string gradeName, string gradeNameAlternate, bool isUseAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(gradeName))
                return Error.ValueRequired(nameof(gradeName), nameof(gradeName));

            if (isUseAlternateNames && string.IsNullOrWhiteSpace(gradeNameAlternate))
                return Error.ValueRequired(nameof(gradeNameAlternate), nameof(gradeNameAlternate));

            var grade = new Grade(propertyId, gradeId, gradeName);
            if (isUseAlternateNames)
                grade.GradeNameAlternate = string.IsNullOrWhiteSpace(gradeNameAlternate) ? null : gradeNameAlternate.Trim();

            return grade;
        }
    }
}
