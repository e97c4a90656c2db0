/*
 * Deactivates an administrative unit together with every unit nested beneath it, once cluster
 * preferences have loaded. Handle finds the unit and collects its descendants from their
 * nested-set extents. It deactivates the descendants deepest level first and the unit itself last.
 * Before each deactivation it checks that no employee belongs to that unit, and the first unit
 * with an employee stops the run with an error.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Roles;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;

public class DeactivateAdminUnit
{
    private IRepository<AdminUnit> _adminUnitRepo;
    private IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
    private IReadOnlyRepository<Employee> _employeeReadRepo;
    private IRepository<CompetencyRule> _competencyRuleRepo;
    private IRepository<AppraisalRule> _appraiserRuleRepo;
    private IRepository<Role> _roleRepo;
    private readonly GetClusterPreferences _getClusterPreferences;

    public DeactivateAdminUnit(
    IRepository<AdminUnit> adminUnitRepo,
    IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
    IReadOnlyRepository<Employee> employeeReadRepo,
    IRepository<CompetencyRule> competencyRule,
    IRepository<AppraisalRule> appraiserRule,
    IRepository<Role> roleRepo,
    GetClusterPreferences getClusterPreferences)
    {
        _adminUnitRepo = adminUnitRepo;
        _adminUnitReadRepo = adminUnitReadRepo;
        _employeeReadRepo = employeeReadRepo;
        _competencyRuleRepo = competencyRule;
        _appraiserRuleRepo = appraiserRule;
        _roleRepo = roleRepo;
        _getClusterPreferences = getClusterPreferences;
    }
    public Result<bool, Error> Handle(Id propertyId, Id adminUnitId)
    {
        // If cluster preferences fail to load, the call returns that error before any unit is
        // touched.
        var clusterPreferences = _getClusterPreferences.GetData();
        if (clusterPreferences.IsFailure) return clusterPreferences.Error;


        var adminUnit = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(propertyId, adminUnitId))
            .TryFirst();

        // The not-found key joins both ids with " - ".
        if (adminUnit.HasNoValue) return Error.NotFound(nameof(AdminUnit), nameof(AdminUnit), $"{propertyId} - {adminUnitId}");

        // The strict comparisons select only descendants and leave out the unit itself. For a unit
        // with extents 2..9, a unit at 3..4 qualifies, while 2..9 and 10..11 do not.
        var childs = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(propertyId))
            .Where(a => a.NestedSet.LeftExtent > adminUnit.Value.NestedSet.LeftExtent && a.NestedSet.RightExtent < adminUnit.Value.NestedSet.RightExtent)
            .ToList();

        // Deepest levels come first, so every child is deactivated before its parent.
        childs = childs.OrderByDescending(a => a.NestedSet.NodeLevel).ToList();
        foreach (var child in childs)
        {
            var res = DeactivateUnit(child);
            // The loop stops at the first failure, and the parent is never reached. Units
            // deactivated earlier in the loop keep that state.
            if (res.IsFailure) return res;
        }


        var result = DeactivateUnit(adminUnit.Value);
        if (result.IsFailure) return result.Error;

        return true;

    }


    private Result<bool, Error> DeactivateUnit(AdminUnit adminUnit)
    {

        var canHandle = CanHandle(adminUnit.PropertyId, adminUnit.AdminUnitId);
        if (canHandle.IsFailure) return canHandle.Error;

        // This line is reached only when no employee is assigned to the unit.
        adminUnit.Deactivate();

        return true;
    }


    /// <summary>
    /// Returns InvalidEntityState when an employee of the same property belongs to the unit, naming
    /// the first match's property and employee number, and true otherwise.
    /// </summary>
    private Result<bool, Error> CanHandle(Id propertyId, Id adminUnitId)
    {
        var employee = _employeeReadRepo.GetAll()
       .Where(e => e.PropertyId == propertyId && e.AdminUnitId == adminUnitId)
       .TryFirst();


        if (employee.HasValue)
            return Error.InvalidEntityState(nameof(Employee), $"{employee.Value.PropertyId} - {employee.Value.EmployeeNumber}", "GradeId");

        return true;


    }

}
