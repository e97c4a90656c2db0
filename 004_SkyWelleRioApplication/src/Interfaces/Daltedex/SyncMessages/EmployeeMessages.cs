/*
 * Defines the employee lifecycle event payloads: hire, rehire, job and personal updates, property
 * change, termination and its cancellation, probation end, archive, delete and a profile sync.
 * HRProfileMessageHandler selects one by appending "Message" to the incoming DetailType and
 * deserializes the body into it with Newtonsoft.Json, so the class names act as routing keys.
 * Employees are addressed by PropertyCode and EmployeeNumber, and related records by string codes
 * rather than the Id values used in the DTO classes. Dates are DateTime here, while the DTOs use
 * DateOnly.
 */
using Sky.NetCore.Model.Interfaces;
using System;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;

/// <summary>
/// The archived and deleted payloads have the same shape, so only the class chosen from DetailType
/// tells them apart.
/// </summary>
public class EmployeeArchivedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string EmployeeNumber { get; set; } = null!;
}

public class EmployeeDeletedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string EmployeeNumber { get; set; } = null!;
}

/// <summary>
/// Email is a plain string here, not the Email value object used in EmployeeInfo.
/// </summary>
public class EmployeeHiredMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string EmployeeNumber { get; set; } = null!;

    public string EmployeeName1 { get; set; } = null!;

    public string? EmployeeName2 { get; set; }

    public string? EmployeeName3 { get; set; }

    public string EmployeeName4 { get; set; } = null!;

    public string? EmployeeName1Alternate { get; set; }

    public string? EmployeeName2Alternate { get; set; }

    public string? EmployeeName3Alternate { get; set; }

    public string? EmployeeName4Alternate { get; set; }

    public string? Email { get; set; }

    public string PositionCode { get; set; } = null!;

    public string AdminUnitCode { get; set; } = null!;

    public string GradeCode { get; set; } = null!;

    public string PositionState { get; set; } = null!;

    /// <summary>
    /// DateTime where EmployeeInfo uses DateOnly; a JSON date with no time part deserializes to
    /// midnight.
    /// </summary>
    public DateTime JoiningDate { get; set; }

    public string? MobileNumber { get; set; }

    public string? NationalityCode { get; set; }

    public string EmployeeTypeCode { get; set; } = null!;

    public string Gender { get; set; } = null!;
}

/// <summary>
/// Carries only the job placement fields of the hire payload, with no names or contact data.
/// </summary>
public class EmployeeJobDetailsUpdatedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string EmployeeNumber { get; set; } = null!;

    public DateTime JoiningDate { get; set; }

    public string PositionCode { get; set; } = null!;

    public string AdminUnitCode { get; set; } = null!;

    public string GradeCode { get; set; } = null!;

    public string PositionState { get; set; } = null!;

    public string EmployeeTypeCode { get; set; } = null!;
}

/// <summary>
/// Carries only personal fields, with no job placement or dates; a nullable field sent as null and
/// one left out both arrive as null, so this shape cannot tell them apart.
/// </summary>
public class EmployeePersonalInformationUpdatedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string EmployeeNumber { get; set; } = null!;

    public string EmployeeName1 { get; set; } = null!;

    public string? EmployeeName2 { get; set; }

    public string? EmployeeName3 { get; set; }

    public string EmployeeName4 { get; set; } = null!;

    public string? EmployeeName1Alternate { get; set; }

    public string? EmployeeName2Alternate { get; set; }

    public string? EmployeeName3Alternate { get; set; }

    public string? EmployeeName4Alternate { get; set; }
    
    public string? Email { get; set; }
    
    public string? MobileNumber { get; set; }
    
    public string? NationalityCode { get; set; }
    
    public string Gender { get; set; } = null!;
}

/// <summary>
/// The sync form joins the personal and job fields and adds EmployeeState and TerminationDate.
/// </summary>
public class EmployeeProfileSyncMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string EmployeeNumber { get; set; } = null!;

    public string EmployeeName1 { get; set; } = null!;

    public string? EmployeeName2 { get; set; }

    public string? EmployeeName3 { get; set; }

    public string EmployeeName4 { get; set; } = null!;
    
    public string? EmployeeName1Alternate { get; set; }
    
    public string? EmployeeName2Alternate { get; set; }
    
    public string? EmployeeName3Alternate { get; set; }
    
    public string? EmployeeName4Alternate { get; set; }

    public string? Email { get; set; }

    public string PositionCode { get; set; } = null!;

    public string AdminUnitCode { get; set; } = null!;

    public string GradeCode { get; set; } = null!;

    public string PositionState { get; set; } = null!;

    public string EmployeeState { get; set; } = null!;

    public DateTime JoiningDate { get; set; }

    public string? MobileNumber { get; set; }

    public string? NationalityCode { get; set; }

    public string EmployeeTypeCode { get; set; } = null!;

    /// <summary>
    /// Non-nullable, so a payload without a termination date yields DateTime.MinValue rather than
    /// null.
    /// </summary>
    public DateTime TerminationDate { get; set; }

    public string Gender { get; set; } = null!;
}

/// <summary>
/// Every field except JoiningDate is nullable, so a partial payload deserializes with nulls instead
/// of failing; an old and a new pair each give a property code and employee number.
/// </summary>
public class EmployeePropertyChangedMessage : IEvent
{
    public string? NewPropertyCode { get; set; }

    public string? NewEmployeeNumber { get; set; }

    public string? PositionCode { get; set; } = null!;

    public string? AdminUnitCode { get; set; } = null!;

    public string? GradeCode { get; set; } = null!;

    public string? PositionState { get; set; } = null!;

    public string? EmployeeTypeCode { get; set; } = null!;

    /// <summary>
    /// When absent from the payload, this defaults to DateTime.MinValue.
    /// </summary>
    public DateTime JoiningDate { get; set; }

    public string? OldPropertyCode { get; set; } = null!;

    public string? OldEmployeeNumber { get; set; } = null!;
}

/// <summary>
/// Has the same fields as EmployeeHiredMessage; unlike RehireEmployeeInfo it carries names and
/// contact data and has no probation flag.
/// </summary>
public class EmployeeRehiredMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string EmployeeNumber { get; set; } = null!;

    public string EmployeeName1 { get; set; } = null!;

    public string? EmployeeName2 { get; set; }

    public string? EmployeeName3 { get; set; }

    public string EmployeeName4 { get; set; } = null!;

    public string? EmployeeName1Alternate { get; set; }

    public string? EmployeeName2Alternate { get; set; }

    public string? EmployeeName3Alternate { get; set; }

    public string? EmployeeName4Alternate { get; set; }

    public string? Email { get; set; }

    public string PositionCode { get; set; } = null!;

    public string AdminUnitCode { get; set; } = null!;

    public string GradeCode { get; set; } = null!;

    public string PositionState { get; set; } = null!;

    public DateTime JoiningDate { get; set; }

    public string? MobileNumber { get; set; }

    public string? NationalityCode { get; set; }

    public string EmployeeTypeCode { get; set; } = null!;

    public string Gender { get; set; } = null!;
}

public class EmployeeTerminatedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string EmployeeNumber { get; set; } = null!;

    public DateTime TerminationDate { get; set; }
}

/// <summary>
/// Cancellation, probation end, archive and delete all share the same two-field key shape.
/// </summary>
public class EmployeeTerminationCancelledMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string EmployeeNumber { get; set; } = null!;
}

public class ProbationPeriodEndedMessage : IEvent
{
    public string PropertyCode { get; set; } = null!;

    public string EmployeeNumber { get; set; } = null!;
}
