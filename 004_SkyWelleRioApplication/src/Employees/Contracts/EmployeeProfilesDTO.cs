/*
 * One row of the employee profile list, filled from GetEmployeesProfiles.Data; EmployeeName holds
 * the number, " | " and the name, and TerminationDate is null when the employee has none.
 */
using System;

namespace Sky.WelleRio.Application.Employees.Contracts
{
    public class EmployeeProfilesDTO
    {
        public string EmployeeNumber { get; set; } = null!;
        public string EmployeeName { get; set; } = null!;
        public string? EmployeePhotoKey { get; set; }
        public string AdminUnitName { get; set; } = null!;
        public string PositionName { get; set; } = null!;
        public string PositionStateName { get; set; } = null!;
        public string GradeName { get; set; } = null!;
        public DateOnly JoiningDate { get; set; }
        public DateOnly? TerminationDate { get; set; }
    }
}
