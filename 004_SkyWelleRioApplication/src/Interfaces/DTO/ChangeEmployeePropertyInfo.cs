/*
 * Holds the input for moving an employee between properties as plain settable properties: an old
 * property Id and employee number, a new pair, and the position, admin unit, grade, position
 * state, employee type, joining date and login that go with the move.
 */
using Sky.NetCore.Model.ValueObjects;
using System;

namespace Sky.WelleRio.Application.Interfaces.DTO;

public class ChangeEmployeePropertyInfo
{
    /// <summary>
    /// The null! initializer only silences the nullable warning; the Id stays null until a caller
    /// sets it, and nothing in this class checks it.
    /// </summary>
    public Id NewPropertyId { get; set; } = null!;

    public string NewEmployeeNumber { get; set; } = null!;

    public Id PositionId { get; set; } = null!;

    public Id AdminUnitId { get; set; } = null!;

    public Id GradeId { get; set; } = null!;

    public string PositionState { get; set; } = null!;

    public Id EmployeeTypeId { get; set; } = null!;

    /// <summary>
    /// DateOnly carries no time of day; when never set it stays DateOnly.MinValue.
    /// </summary>
    public DateOnly JoiningDate { get; set; }

    public Id OldPropertyId { get; set; } = null!;

    public string OldEmployeeNumber { get; set; } = null!;

    public string LoginId { get; set; } = null!;
}
