using AutoMapper;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Clusters.Commands.Common;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Positions.Contracts;
using Sky.WelleRio.Application.Validator;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Resources.Lang;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.DomainService.Extensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Positions.Queries;

public static class GetPositions
{
	public sealed class Query : IQuery<Result<List<Data>, Error>>
	{
		public Id PropertyId { get; private set; } = default!;
		public bool DisplayAlternateNames { get; private set; } = default!;
		/// <summary>
		/// Null means no filter on active state. True or false keeps only matching positions.
		/// </summary>
		public bool? IsActive { get; private set; }
		/// <summary>
		/// An optional free-text filter on the position name.
		/// </summary>
		public string? Search { get; private set; }
		private Query(Id propertyId, bool displayAlternateNames, bool? isActive, string? search)
		{
			PropertyId = propertyId;
			DisplayAlternateNames = displayAlternateNames;
			IsActive = isActive;
			Search = search;
		}
		public static Query Create(Id propertyId, bool displayAlternateNames, bool? isActive, string? searchValue) => new(propertyId, displayAlternateNames, isActive, searchValue);
	}

	public sealed class Data
	{
		public Id PropertyId { get; set; } = null!;
		public Id PositionId { get; set; } = null!;
		public string PositionName { get; set; } = null!;
		/// <summary>
		/// The number of admin-unit links to this position.
		/// </summary>
		public int AdminUnitsCount { get; set; } = default!;
		/// <summary>
		/// The text the search filter is matched against. Only the displayed name is searchable.
		/// </summary>
		public string SearchableText() => PositionName;
		public PositionsListDTO ToPositionsListDTO() => new()
		{
			PropertyId = (int)PropertyId,
			PositionId = (int)PositionId,
			PositionName = PositionName,
			AdminUnitsCount = AdminUnitsCount
		};
	}
	/// <summary>
	/// Lists positions with their admin-unit counts, using the cluster preferences for name
	/// display.
	/// </summary>
	public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
	{
		private readonly IReadOnlyRepository<Position> _positionReadRepo;
		private readonly IReadOnlyRepository<AdminUnitPosition> _adminUnitPositionReadRepo;
		private readonly GetClusterPreferences _getClusterPreferences;

		public Handler(IReadOnlyRepository<Position> positionReadRepo,
					   IReadOnlyRepository<AdminUnitPosition> adminUnitPositionRepo,
					   GetClusterPreferences getClusterPreferences)
		{
			_positionReadRepo = positionReadRepo;
			_adminUnitPositionReadRepo = adminUnitPositionRepo;
			_getClusterPreferences = getClusterPreferences;
		}
	}
}
