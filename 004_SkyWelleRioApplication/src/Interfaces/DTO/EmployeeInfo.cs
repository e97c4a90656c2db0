/*
 * Holds the input for a new employee record. The employee is identified by property Id and
 * employee number, with up to four name parts and their alternates, plus contact data. Job
 * placement is given by position, admin unit, grade and employee type Ids.
 */
using Sky.NetCore.Model.ValueObjects;
using System;

namespace Sky.WelleRio.Application.Interfaces.DTO;

public class EmployeeInfo
{
    public Id PropertyId { get; set; } = null!;

    public string EmployeeNumber { get; set; } = null!;

    /// <summary>
    /// Name parts 1 and 4 are non-nullable while parts 2 and 3 may be null; every alternate form
    /// may be null.
    /// </summary>
    public string EmployeeName1 { get; set; } = null!;

    public string? EmployeeName2 { get; set; }

    public string? EmployeeName3 { get; set; }

    public string EmployeeName4 { get; set; } = null!;

    public string? EmployeeName1Alternate { get; set; }

    public string? EmployeeName2Alternate { get; set; }

    public string? EmployeeName3Alternate { get; set; }

    public string? EmployeeName4Alternate { get; set; }

    /// <summary>
    /// Typed as the Email value object, unlike the plain string Email in the employee message
    /// classes.
    /// </summary>
    public Email? Email { get; set; }

    public Id PositionId { get; set; } = null!;

    public Id AdminUnitId { get; set; } = null!;

    public Id GradeId { get; set; } = null!;

    public string PositionState { get; set; } = null!;

    public DateOnly JoiningDate { get; set; }

    public string? MobileNumber { get; set; }

    public string? NationalityCode { get; set; }

    public Id EmployeeTypeId { get; set; } = null!;

    public string Gender { get; set; } = null!;

    public string LoginId { get; set; } = null!;
}
