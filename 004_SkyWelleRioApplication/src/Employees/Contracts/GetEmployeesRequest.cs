/*
 * Query for employees under one property, optionally narrowed by auth state, employee property and
 * role, with load options for paging or sorting.
 */
using Newtonsoft.Json;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Web.Data.LoadOptions;
using System.Data.Common;

namespace Sky.WelleRio.Application.Employees.Contracts;
public class GetEmployeesRequest
{
	public int PropertyId { get; set; }
	public EmployeeAuthState? State { get; set; }
	public int? EmployeePropertyId { get; set; }
	public int? RoleId { get; set; }
	public BasicLoadOptions LoadOptions { get; set; } = null!;
}
