using System.Linq;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;

/// <example>
/// send UnmapPosition propertyId |Id| PropertyId of the maped entry
/// send UnmapPosition mappingCode |Id| mappingCode of the maped entry
/// </example>
public class UnmapPosition
{

	/// <summary>
	/// Repository of integrations; the active one of type Daltedex is looked up again on every call,
	/// so nothing is cached between calls.
	/// </summary>
	private readonly IRepository<Domain.Interfaces.Interface> _interfaceRepo;

	public UnmapPosition(IRepository<Domain.Interfaces.Interface> interfaceRepo)
	{
		_interfaceRepo = interfaceRepo;
	}

	/// <summary>
	/// unmap position from interface-property
	/// </summary>
	public Result<bool, Error> Handle(Id propertyId, Id positionId, Id positionStateId, string mappingCode)
	{
		// Any failure from the removal comes back unchanged; success always collapses to true.
		var unmapResult = Unmap(propertyId, positionId, positionStateId, mappingCode);
		if (unmapResult.IsFailure) return unmapResult.Error;

		return true;
	}


	/// <summary>
	/// unmap position from interface-property
	/// </summary>
	private Result<bool, Error> Unmap(Id propertyId, Id positionId, Id positionStateId, string mappingCode)
	{
		///search for active interface by type (Daltedex) with its properties,
		///take the first interfaceProperty where (propertyId = @propertyId)
		///remove the position from the interfaceProperty
		var daltedexInterface = _interfaceRepo
		.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex))
		.TryFirst();
		// Only the first active Daltedex integration is used, even if the specification matches more
		// than one.
		if (daltedexInterface.HasNoValue)
			return Error.NotFound(nameof(Domain.Interfaces.Interface),
					nameof(Domain.Interfaces.Interface), InterfaceType.Daltedex);


		// When several entries share the property id, only the first one is unmapped.
		var interfaceproperty = daltedexInterface.Value
			.InterfaceProperties
			.Where(f => f.PropertyId == propertyId)
			.TryFirst();
		// An inactive property fails with an invalid-state error before the removal is attempted,
		// so its positions stay as they are.
		if (interfaceproperty.HasValue && !interfaceproperty.Value.IsActive)
			return Error.InvalidEntityState(nameof(InterfaceProperty), propertyId.ToString(), nameof(InterfaceProperty.MappingCode));
		else if (interfaceproperty.HasNoValue)
			return Error.NotFound(nameof(InterfaceProperty), nameof(InterfaceProperty), propertyId.ToString());

		var unmapResult = interfaceproperty.Value.RemoveInterfacePosition(positionId, positionStateId, mappingCode);
		if (unmapResult.IsFailure) return unmapResult.Error;

		return true;
	}


}
