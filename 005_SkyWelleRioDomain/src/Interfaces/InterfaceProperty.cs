/*
 * Links an interface to a property under a mapping code and owns four lists that map local
 * positions, grades, admin units and employee types to external mapping codes. Each Add method
 * rejects an exact duplicate of key and code, and otherwise replaces the first mapping with the
 * same key. A key therefore gets a new code instead of a second entry. Each Remove method needs
 * both key and code to match. The lists are read through copies, so all changes go through these
 * methods.
 */
using CSharpFunctionalExtensions;
using Entity = Sky.NetCore.Model.Entity;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Interfaces;

public class InterfaceProperty : Entity
{
    public Id InterfaceId { get; set; } = null!;
    public Id PropertyId { get; set; } = null!;
    /// <summary>
    /// Internal mapping lists. Only the Add and Remove methods below change them, and each new
    /// mapping copies this entity's InterfaceId and PropertyId.
    /// </summary>
    private readonly List<InterfacePositionMappings> _interfacePositions = new();
    private readonly List<InterfaceGradeMappings> _interfaceGrades = new();
    private readonly List<InterfaceAdminUnitMappings> _interfaceAdminUnits = new();
    private readonly List<InterfaceEmployeeTypeMappings> _interfaceEmployeeTypes = new();

    /// <summary>
    /// A new link always starts active, repeating the IsActive initializer.
    /// </summary>
    public InterfaceProperty(Id interfaceId, Id propertyId, string mappingCode)
    {
        InterfaceId = interfaceId;
        PropertyId = propertyId;
        MappingCode = mappingCode;
        IsActive = true;
    }

    [MaxLength(10)]
    public string MappingCode { get; private set; } = null!;
    public bool IsActive { get; private set; } = true;

    // Expose as read-only collections
    public virtual IReadOnlyList<InterfacePositionMappings> InterfacePositions => _interfacePositions.ToList();
    /// <summary>
    /// Like InterfacePositions, each getter builds a new list with ToList on every read, so edits
    /// to the returned list never reach the entity.
    /// </summary>
    public virtual IReadOnlyList<InterfaceGradeMappings> InterfaceGrades => _interfaceGrades.ToList();
    public virtual IReadOnlyList<InterfaceAdminUnitMappings> InterfaceAdminUnits => _interfaceAdminUnits.ToList();
    public virtual IReadOnlyList<InterfaceEmployeeTypeMappings> InterfaceEmployeeTypes => _interfaceEmployeeTypes.ToList();

    /// <summary>
    /// Example: with (P1, S1, "A") stored, adding (P1, S1, "A") returns ValueAlreadyExist. Adding
    /// (P1, S1, "B") removes the "A" entry and adds "B", which leaves one mapping for P1/S1.
    /// </summary>
    public Result<bool, Error> AddInterfacePosition(Id positionId, Id positionStateId, string mappingCode)
    {
        if (_interfacePositions.Where(f => f.PositionId == positionId && f.PositionStateId == positionStateId && f.MappingCode == mappingCode).TryFirst().HasValue)
            return Error.ValueAlreadyExist(nameof(InterfacePositionMappings), $"{InterfaceId} - {PropertyId} - {positionId} - {positionStateId} - {mappingCode}");

        // The key here is position plus state, without the code, so the lookup finds the old code
        // for this key so it can be replaced.
        var interfacePosition = _interfacePositions.Where(f => f.PositionId == positionId && f.PositionStateId == positionStateId).TryFirst();
        if (interfacePosition.HasValue)
            _interfacePositions.Remove(interfacePosition.Value);

        _interfacePositions.Add(new InterfacePositionMappings(InterfaceId, PropertyId, positionId, positionStateId, mappingCode));
        return true;
    }

    /// <summary>
    /// Matches on the code as well. Removing (P1, S1, "A") while "B" is stored returns NotFound and
    /// removes nothing.
    /// </summary>
    public Result<bool, Error> RemoveInterfacePosition(Id positionId, Id positionStateId, string mappingCode)
    {
        var Position = _interfacePositions.Where(f => f.PositionId == positionId && f.PositionStateId == positionStateId && f.MappingCode == mappingCode).TryFirst();
        if (Position.HasNoValue)
            return Error.NotFound(nameof(InterfacePositionMappings), $"{InterfaceId} - {PropertyId} - {positionId} - {positionStateId} - {mappingCode}");

        _interfacePositions.Remove(Position.Value);
        return true;
    }
    /// <summary>
    /// Same replace-or-reject pattern as positions, keyed by adminUnitId alone.
    /// </summary>
    public Result<bool, Error> AddInterfaceAdminUnit(Id adminUnitId, string mappingCode)
    {
        if (_interfaceAdminUnits.Where(f => f.AdminUnitId == adminUnitId && f.MappingCode == mappingCode).TryFirst().HasValue)
            return Error.ValueAlreadyExist(nameof(InterfaceAdminUnitMappings), $"{InterfaceId} - {PropertyId} - {adminUnitId} - {mappingCode}");

        var interfaceAdminUnit= _interfaceAdminUnits.Where(f => f.AdminUnitId == adminUnitId).TryFirst();
        if (interfaceAdminUnit.HasValue)
            _interfaceAdminUnits.Remove(interfaceAdminUnit.Value);

        _interfaceAdminUnits.Add(new InterfaceAdminUnitMappings(InterfaceId, PropertyId, adminUnitId, mappingCode));
        return true;
    }

    /// <summary>
    /// Removes only when both the admin unit and the code match, and otherwise returns NotFound.
    /// </summary>
    public Result<bool, Error> RemoveInterfaceAdminUnit(Id adminUnitId, string mappingCode)
    {
        var AdminUnitId = _interfaceAdminUnits.Where(f => f.AdminUnitId == adminUnitId && f.MappingCode == mappingCode).TryFirst();
        if (AdminUnitId.HasNoValue)
            return Error.NotFound(nameof(InterfaceAdminUnitMappings), $"{InterfaceId} - {PropertyId} - {adminUnitId} - {mappingCode}");

        _interfaceAdminUnits.Remove(AdminUnitId.Value);
        return true;
    }

    /// <summary>
    /// Grades follow the same pattern, keyed by gradeId. A new code for the same grade replaces the
    /// old one.
    /// </summary>
    public Result<bool, Error> AddInterfaceGrade(Id gradeId, string mappingCode)
    {
        if (_interfaceGrades.Where(f => f.GradeId == gradeId && f.MappingCode == mappingCode).TryFirst().HasValue)
            return Error.ValueAlreadyExist(nameof(InterfaceGradeMappings), $"{InterfaceId} - {PropertyId} - {gradeId} - {mappingCode}");

        var interfaceGrade = _interfaceGrades.Where(f => f.GradeId == gradeId).TryFirst();
        if (interfaceGrade.HasValue)
            _interfaceGrades.Remove(interfaceGrade.Value);

        _interfaceGrades.Add(new InterfaceGradeMappings(InterfaceId, PropertyId, gradeId, mappingCode));
        return true;
    }

    public Result<bool, Error> RemoveInterfaceGrade(Id gradeId, string mappingCode)
    {
        var gradeRemove = _interfaceGrades.Where(f => f.GradeId == gradeId && f.MappingCode == mappingCode).TryFirst();
        if (gradeRemove.HasNoValue)
            return Error.NotFound(nameof(InterfaceGradeMappings), $"{InterfaceId} - {PropertyId} - {gradeId} - {mappingCode}");

        _interfaceGrades.Remove(gradeRemove.Value);
        return true;
    }

    /// <summary>
    /// Employee types follow the same pattern, keyed by employeeTypeId.
    /// </summary>
    public Result<bool, Error> AddEmployeeType(Id employeeTypeId, string mappingCode)
    {
        if (_interfaceEmployeeTypes.Where(f => f.EmployeeTypeId == employeeTypeId && f.MappingCode == mappingCode).TryFirst().HasValue)
            return Error.ValueAlreadyExist(nameof(InterfaceEmployeeTypeMappings), $"{InterfaceId} - {PropertyId} - {employeeTypeId} - {mappingCode}");

        var employeeType = _interfaceEmployeeTypes.Where(f => f.EmployeeTypeId == employeeTypeId).TryFirst();
        if (employeeType.HasValue)
            _interfaceEmployeeTypes.Remove(employeeType.Value);

        _interfaceEmployeeTypes.Add(new InterfaceEmployeeTypeMappings(InterfaceId, PropertyId, employeeTypeId, mappingCode));
        return true;
    }

    /// <summary>
    /// positionId is compared with EmployeeTypeId, so callers pass an employee type id here.
    /// </summary>
    public Result<bool, Error> RemoveInterfaceEmployeeType(Id positionId, string mappingCode)
    {
        var employeeType = _interfaceEmployeeTypes.Where(f => f.EmployeeTypeId == positionId && f.MappingCode == mappingCode).TryFirst();
        if (employeeType.HasNoValue)
            return Error.NotFound(nameof(InterfaceEmployeeTypeMappings), $"{InterfaceId} - {PropertyId} - {positionId} - {mappingCode}");

        _interfaceEmployeeTypes.Remove(employeeType.Value);
        return true;
    }

    /// <summary>
    /// The constructor and this method set IsActive only to true, and nothing in this class sets it
    /// to false.
    /// </summary>
    public void Activate()
    {
        IsActive = true;
    }
}
