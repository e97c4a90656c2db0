/*
 * Request body for the employee profile list: the property, the same filter and sort fields as
 * GetEmployeesProfiles.GetEmployeeProfilesInfo, and optional load options.
 */
using Sky.NetCore.Web.Data.LoadOptions;

namespace Sky.WelleRio.Application.Employees.Contracts
{
    public class GetEmployeeProfilesRequest
    {
        public int PropertyId { get; set; }
        public int? AdminUnitId { get; set; }
        public EmployeeState EmployeeState { get; set; }
        public DateOnly? FromJoiningDate { get; set; }
        public DateOnly? ToJoiningDate { get; set; }
        public DateOnly? FromTerminationDate { get; set; }
        public DateOnly? ToTerminationDate { get; set; }
        public SortDirection SortDirection { get; set; }
        public SortBy SortBy { get; set; }
        public BasicLoadOptions? LoadOptions { get; set; }
    }
}
