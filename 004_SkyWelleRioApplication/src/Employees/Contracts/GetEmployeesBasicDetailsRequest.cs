/*
 * Asks for basic employee details for one property; LoadOptions starts null until a caller assigns
 * it.
 */
using Sky.NetCore.Web.Data.LoadOptions;
using System.Diagnostics.CodeAnalysis;

namespace Sky.WelleRio.Application.Employees.Contracts;
public class GetEmployeesBasicDetailsRequest
{
	public int PropertyId { get; set; }
	public BasicLoadOptions LoadOptions { get; set; } = null!;
}
