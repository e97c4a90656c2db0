/*
 * Holds an employee's job placement, keyed by property Id and employee number.
 */
using Sky.NetCore.Model.ValueObjects;
using System;

namespace Sky.WelleRio.Application.Interfaces.DTO;

public class EmployeeJobDetailsInfo
{
    public DateOnly JoiningDate { get; set; }

    public Id PropertyId { get; set; } = null!;

    public string EmployeeNumber { get; set; } = null!;

    public Id PositionId { get; set; } = null!;

    /// <summary>
    /// Position state is carried both as this Id and as the PositionState string, and nothing here
    /// keeps the two in step.
    /// </summary>
    public Id PositionStateId { get; set; } = null!;

    public Id AdminUnitId { get; set; } = null!;

    public Id GradeId { get; set; } = null!;

    public Id EmployeeTypeId { get; set; } = null!;

    public string PositionState { get; set; } = null!;
}
