/*
 * Filters for an employee count: a required property id plus optional employee-property and role
 * ids, which the validator checks only when they are set.
 */
using MediatR;
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Newtonsoft.Json;
using Sky.NetCore.Web.Data.LoadOptions;
using System.Data.Common;

namespace Sky.WelleRio.Application.Employees.Contracts;
public class GetEmployeesCountRequest
{
	public int PropertyId { get; set; }
	public int? EmployeePropertyId { get; set; }
	public int? RoleId { get; set; }
}
