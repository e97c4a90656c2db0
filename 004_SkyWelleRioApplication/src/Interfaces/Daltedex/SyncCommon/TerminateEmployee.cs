/*
 * Terminates an employee found by property id and employee number, the counterpart of the rehire
 * flow: only a current employee is accepted, and the termination date is handed to the entity's
 * Terminate method.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public class TerminateEmployee
    {
        private readonly IRepository<Employee> _employeeRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public TerminateEmployee(IRepository<Employee> employeeRepo, GetClusterPreferences getClusterPreferences)
        {
            _employeeRepo = employeeRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        /// <summary>
        /// Returns NotFound for an unknown key and an invalid EmployeeStateId error for any state
        /// other than Current, such as an already archived employee; otherwise true.
        /// </summary>
        public Result<bool, Error> Handle(Id propertyId, string employeeNumber, DateOnly terminationDate)
        {
            var employee = _employeeRepo.Find(new EmployeePKSpecification(propertyId, employeeNumber))
                .TryFirst();

            if (employee.HasNoValue)
            {
                return Error.NotFound("Employee", "Employee", $"{propertyId} - {employeeNumber}");
            }
            else if (employee.Value.EmployeeStateId != EmployeeState.Current.ID)
            {
                return Error.InvalidEntityState("Employee", $"{employee.Value.PropertyId} - {employee.Value.EmployeeNumber}", "EmployeeStateId");
            }

            // Reached only after both checks, so the date is applied to a current employee alone.
            employee.Value.Terminate(terminationDate);

            return true;
        }
    }
}
