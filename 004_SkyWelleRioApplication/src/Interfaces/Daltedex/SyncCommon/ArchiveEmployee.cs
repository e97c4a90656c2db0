/*
 * Archives a terminated employee after settling that employee's open appraisals. Handle checks
 * that the cluster preferences load, looks up the employee by property id and employee number, and
 * requires the Terminated state. It then runs HandleAppraisals and archives the employee only when
 * every appraisal step succeeded. Each check returns its Error at once, so no later step runs
 * after a failure.
 */
using System.Linq.Expressions;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;

public class ArchiveEmployee
{
    private readonly IRepository<Employee> _employeeRepo;
    private readonly IRepository<Appraisal> _appraisalRepo;
    private readonly IReadOnlyRepository<AppraisalState> _appraisalStateReadRepo;
    private readonly GetClusterPreferences _getClusterPreferences;

    public ArchiveEmployee(IRepository<Employee> employeeRepo,
        IRepository<Appraisal> appraisalRepo,
        IReadOnlyRepository<AppraisalState> appraisalStateReadRepo,
        GetClusterPreferences getClusterPreferences)
    {
        _employeeRepo = employeeRepo;
        _appraisalRepo = appraisalRepo;
        _appraisalStateReadRepo = appraisalStateReadRepo;
        _getClusterPreferences = getClusterPreferences;
    }

    public Result<bool, Error> Handle(Id propertyId, string employeeNumber)
    {
        var preferencesResult = _getClusterPreferences.GetData();

        if (preferencesResult.IsFailure)
            return preferencesResult.Error;

        var employee = _employeeRepo.Find(new EmployeePKSpecification(propertyId, employeeNumber)).FirstOrDefault();

        if (employee == null)
            return Error.NotFound("Employee", "Employee", $"{propertyId} - {employeeNumber}");

        // An employee in any other state is rejected, so this method never archives an employee
        // who is not terminated.
        if (employee.EmployeeStateId != EmployeeState.Terminated.ID)
            return Error.InvalidEntityState("Employee", $"{employee.PropertyId} - {employee.EmployeeNumber}",
                nameof(employee.EmployeeStateId));

        var appraisalResult = HandleAppraisals(employee);

        if (appraisalResult.IsFailure)
            return appraisalResult.Error;

        // Archiving runs last, so a failed cancel or discard leaves the employee unarchived.
        employee.Archive();

        return true;
    }

    /// <summary>
    /// Cancels Assigned appraisals and discards those in other non-final states. Accepted
    /// appraisals and any in a final state are left as they are. The loop stops at the first
    /// failing transition and returns its error, and appraisals handled before it are not reverted
    /// here.
    /// </summary>
    private Result<bool, Error> HandleAppraisals(Employee employee)
    {
        // Assigned and Accepted are removed from this list, so the loop never discards either of
        // them directly.
        var nonFinalStateIds = _appraisalStateReadRepo
            .GetAll()
            .Where(state => !state.IsFinalState && state.StateId != AppraisalState.Assigned.StateId &&
                            state.StateId != AppraisalState.Accepted.StateId)
            .Select(state => state.StateId) // Select only the needed property
            .ToList();

        var appraisals = _appraisalRepo
            .Find(new AppraisalByEmployeeSpecification(employee.PropertyId, employee.EmployeeNumber))
            .ToList(); // Execute query once

        foreach (var appraisal in appraisals)
        {
            if (appraisal.StateId == AppraisalState.Assigned.StateId)
            {
                var canCancel = appraisal.GetAppraisalState().Cancel(appraisal, null);

                if (canCancel.IsFailure)
                    return canCancel.Error;
            }

            // StateId is read again here, so after a cancel this test sees the state Cancel left
            // behind rather than Assigned.
            if (nonFinalStateIds.Contains(appraisal.StateId))
            {
                var canDescard = appraisal.GetAppraisalState().Discard(appraisal, null);

                if (canDescard.IsFailure)
                    return canDescard.Error;
            }
        }

        return true;
    }
}
