using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using CSharpFunctionalExtensions;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Positions;

/// <summary>
/// Position Class for wellerio domain.
/// </summary>
public class Position : AggregateRoot
{
    /// <summary>
    /// Holds at most one grade per GradeId, enforced by AddGrade.
    /// </summary>
    private readonly List<PositionGrade> _positionGrades = new();

    /// <summary>
    /// Position Constructor
    /// </summary>
    /// <param name="propertyId">propertyId</param>
    /// <param name="positionId">Position Id</param>
    /// <param name="positionName">positionName</param>
    /// <param name="isActive">isActive</param>
    private Position(Id propertyId, Id positionId, string positionName, bool isActive)
    {
        PropertyId = propertyId;
        PositionId = positionId;
        // Throws if positionName is null; the factory checks for this before calling here.
        PositionName = positionName.Trim();
        IsActive = isActive;
    }

    /// <summary>
    /// propertyId
    /// </summary>
    public Id PropertyId { get; private set; }

    /// <summary>
    /// Position Id
    /// </summary>
    public Id PositionId { get; private set; }

    /// <summary>
    /// positionName
    /// </summary>
    [MaxLength(50)]
    public string PositionName { get; private set; } = null!;

    /// <summary>
    /// Position alternate name
    /// </summary>
    [MaxLength(50)]
    public string? PositionNameAlternate { get; private set; }

    /// <summary>
    /// Active State
    /// </summary>
    public bool IsActive { get; private set; } = true;


    /// <summary>
    /// Null until StartSync or SetSynced is called.
    /// </summary>
    public Id? SyncStateId { get; private set; }

    /// <summary>
    /// Position Grade List
    /// </summary>
    public virtual IReadOnlyList<PositionGrade> PositionGrades => _positionGrades.ToList();

    /// <summary>
    /// Update Basic Info
    /// </summary>
    /// <param name="positionName">positionName</param>
    /// <param name="positionNameAlternate">Alternate Name</param>
    /// <param name="isActive">isActive</param>
    /// <param name="isUseAlternateNames">isUseAlternateNames</param>
    /// <returns>True if update successful, Error object otherwise</returns>
    public Result<bool, Error> UpdateMainInfo(string positionName, string positionNameAlternate, bool isActive, bool isUseAlternateNames)
    {
        if (string.IsNullOrWhiteSpace(positionName)) return Error.ValueRequired(nameof(PositionName), nameof(PositionName));

        // The alternate name is required only when alternate names are in use.
        if (isUseAlternateNames && string.IsNullOrWhiteSpace(positionNameAlternate))
            return Error.ValueRequired(nameof(PositionNameAlternate), nameof(PositionNameAlternate));

        PositionName = positionName.Trim();

        // With alternate names off, the current alternate name is kept, not cleared.
        if (isUseAlternateNames) PositionNameAlternate = string.IsNullOrWhiteSpace(positionNameAlternate) ? null : positionNameAlternate.Trim();

        // Changing IsActive here does not change the grades, unlike Deactivate.
        IsActive = isActive;

        return true;
    }

    /// <summary>
    /// Clear Grades
    /// </summary>
    public void ClearGrades()
    {
        _positionGrades.Clear();
    }

    /// <summary>
    /// Add Grade to Position
    /// </summary>
    /// <param name="gradeId">Grade Id</param>
    public void AddGrade(Id gradeId)
    {
        // Adding a grade that is already present is ignored, so duplicates are skipped without an
        // error.
        if (_positionGrades.Any(d => d.GradeId == gradeId)) return;
        _positionGrades.Add(new PositionGrade(PropertyId, PositionId, gradeId));
    }

    /// <summary>
    /// Delete Grade
    /// </summary>
    /// <param name="gradeId">Grade Id</param>
    public void DeleteGrade(Id gradeId)
    {
        var positionGrade = _positionGrades.FirstOrDefault(f => f.GradeId == gradeId);
        // An unknown grade id is a no-op.
        if (positionGrade is not null) _positionGrades.Remove(positionGrade);
    }

    /// <summary>
    /// Active Position
    /// </summary>
    public void Activate()
    {
        // Grades are not reactivated; each must be turned back on with ActivateGrade.
        IsActive = true;
    }

    /// <summary>
    /// Deactive Position
    /// </summary>
    public void Deactivate()
    {
        // Deactivating the position also deactivates every grade.
        IsActive = false;
        // update all grades to false
        foreach (var grade in _positionGrades)
        {
            grade.Deactivate();
        }
    }

    /// <summary>
    /// Active Grade
    /// </summary>
    /// <param name="gradeId">Grade Id</param>
    public void ActivateGrade(Id gradeId)
    {
        var positionGrade = _positionGrades.FirstOrDefault(f => f.GradeId == gradeId);
        // Unknown grade ids are ignored here and in DeactivateGrade.
        if (positionGrade is null) return;
        positionGrade.Activate();
    }

    /// <summary>
    /// deactive Grade
    /// </summary>
    /// <param name="gradeId">Grade Id</param>
    public void DeactivateGrade(Id gradeId)
    {
        var positionGrade = _positionGrades.FirstOrDefault(f => f.GradeId == gradeId);
        if (positionGrade is null) return;
        positionGrade.Deactivate();
    }

    public void StartSync()
        => SyncStateId = SyncState.Pending; 

    public void SetSynced()
        => SyncStateId = SyncState.Synced; 

    #region Factory Class
    /// <summary>
    /// Factory to create and validate Position
    /// </summary>
    public static class Factory
    {
        /// <summary>
        /// Create new position
        /// </summary>
        /// <param name="propertyId">Property Id</param>
        /// <param name="positionId">Position Id</param>
        /// <param name="positionName">Position name</param>
        /// <param name="positionNameAlternate">Position alternate name</param>
        /// <param name="gradeIds">Grade Ids</param>
        /// <param name="isActive">is Position active</param>
        /// <param name="isUseAlternateNames">is using alternate name</param>
        public static Result<Position, Error> Create(Id propertyId,
        Id positionId, string positionName, string positionNameAlternate, List<Id> gradeIds, bool isActive, bool isUseAlternateNames)
        {
            // Invariants check
            if (string.IsNullOrWhiteSpace(positionName)) return Error.ValueRequired(nameof(positionName), nameof(positionName));

            // Same name rules as UpdateMainInfo, so an invalid position is never created.
            if (isUseAlternateNames && string.IsNullOrWhiteSpace(positionNameAlternate))
                return Error.ValueRequired(nameof(positionNameAlternate), nameof(positionNameAlternate));

            var position = new Position(propertyId, positionId, positionName, isActive);

            // Trimmed when alternate names are on, otherwise null.
            position.PositionNameAlternate =
                isUseAlternateNames
                    ? (string.IsNullOrWhiteSpace(positionNameAlternate) ? null : positionNameAlternate.Trim())
                    : null;


            // Add grades
            if (gradeIds != null && gradeIds.Count > 0)
            {
                // Goes through AddGrade, so duplicate ids are kept once. A null or empty list
                // creates a position with no grades.
                foreach (var gradeId in gradeIds) position.AddGrade(gradeId);
            }


            return position;
        }
    }


    #endregion
}
