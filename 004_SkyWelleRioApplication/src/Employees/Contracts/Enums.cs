/*
 * Enums for employees: state, an auth flag, a sort column and a direction. EmployeeState is the
 * type that GetAdminUnitsWithEmployeeCount.Query carries.
 */
namespace Sky.WelleRio.Application.Employees.Contracts
{
    public enum EmployeeState
    {
        Current = 1,
        Terminated = 2,
        Archived = 3,
    }

    public enum EmployeeAuthState
    {
        HasRole = 1
    }

    public enum SortBy
    {
        EmployeeNumber = 1,
        EmployeeName = 2,
        JoiningDate = 3,
        TerminationDate = 4,
        AdminUnitName = 5,
        PositionName = 6,
        GradeName = 7
    }

    public enum SortDirection
    {
        Ascending = 1,
        Descending = 2
    }
}
