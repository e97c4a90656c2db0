/*
 * Describes an update to a named employee collection: an optional alternate name, plus a list of
 * employee numbers, each tagged with an entity state.
 */
using Newtonsoft.Json;
using Sky.WelleRio.Domain.Employees;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.Employees.Contracts;
public class UpdateEmployeeCollectionRequest
{
	public string? CollectionNameAlternate { get; set; }
	public string CollectionName { get; set; } = null!;
	/// <summary>
	/// Starts as an empty list, so it is not null unless a caller assigns null.
	/// </summary>
	public List<EmployeeParams> Employees { get; set; } = new();
}
public class EmployeeParams
{
	public EmployeeCollectionInfo.EntityState State { get; set; }
	public string EmployeeNumber { get; set; } = null!;
}
