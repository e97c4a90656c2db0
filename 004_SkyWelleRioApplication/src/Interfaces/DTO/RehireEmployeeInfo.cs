/*
 * Holds the input for rehiring an employee, identified by property Id and employee number, with
 * placement Ids, a joining date and a probation flag.
 */
using Sky.NetCore.Model.ValueObjects;
using System;

namespace Sky.WelleRio.Application.Interfaces.DTO;

public class RehireEmployeeInfo
{
    public Id PropertyId { get; set; } = null!;

    public string EmployeeNumber { get; set; } = null!;

    public Id PositionId { get; set; } = null!;

    public Id AdminUnitId { get; set; } = null!;

    public Id GradeId { get; set; } = null!;

    public DateOnly JoiningDate { get; set; }

    public Id EmployeeTypeId { get; set; } = null!;

    /// <summary>
    /// Defaults to false, so a rehire is off probation unless the caller sets this flag.
    /// </summary>
    public bool IsUnderProbation { get; set; } = false;
}
