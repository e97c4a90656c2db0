/*
 * Carries one role held by an employee, with the property the role applies to, its start date and
 * an optional end date.
 */
using System;

namespace Sky.WelleRio.Application.Employees.Queries
{
    public class EmployeeRoleListDTO
    {
        public int RoleId { get; set; }

        public string RoleName { get; set; } = default!;

        public int RolePropertyId { get; set; }

        public string RolePropertyName { get; set; } = default!;

        public DateOnly StartDate { get; set; }

        public DateOnly? EndDate { get; set; }
    }
}
