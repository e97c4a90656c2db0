/*
 * Lists a property's positions, optionally only active or only inactive ones and optionally
 * narrowed by search text, each with the number of admin-unit links pointing at it. Handler checks
 * cluster preferences first and then builds the property's position query with a per-position
 * count of AdminUnitPosition rows. It sorts by the displayed name, materialises the list, and
 * applies the search in memory afterwards. Data maps to PositionsListDTO, converting both Id
 * values to int.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Positions.Contracts;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Dispatcher;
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
		/// Null means no activity filter; true or false keeps only positions with that IsActive
		/// value.
		/// </summary>
		public bool? IsActive { get; private set; }
		/// <summary>
		/// Matched case-insensitively as a substring of the displayed name; null, empty or
		/// whitespace means no search.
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
		public int AdminUnitsCount { get; set; } = default!;
		/// <summary>
		/// Search looks only at this, so it matches whichever name, alternate or primary, was
		/// chosen for display.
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

		public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request,
													  CancellationToken cancellationToken)
		{
			var query = request.Query;
			var res = _getClusterPreferences.GetData();
			if (res.IsFailure)
				return Task.FromResult<Result<List<Data>, Error>>(res.Error);

			var isUseAlternateNames = (query.DisplayAlternateNames && res.Value.UseAlternateNames);

			// Left unmaterialised; the projection below counts over this filtered sequence once
			// per position.
			var adminUnitPositions = _adminUnitPositionReadRepo.GetAll().Where(link => link.PropertyId == query.PropertyId);

			// The HasValue check makes the nullable flag an optional filter. AdminUnitsCount
			// counts link rows of the same property with the position's ID: a position without
			// links gets 0, and duplicate link rows are each counted. Whitespace-only alternate
			// names fall back to PositionName.
			var positions = _positionReadRepo
								.GetAll()
								.Where(position =>
									   position.PropertyId == query.PropertyId &&
									   (!query.IsActive.HasValue || position.IsActive == query.IsActive))
								.Select(position => new Data
								{
									PropertyId = position.PropertyId,
									PositionId = position.PositionId,
									PositionName = isUseAlternateNames &&
										!string.IsNullOrWhiteSpace(position.PositionNameAlternate)
										? position.PositionNameAlternate
										: position.PositionName,
									AdminUnitsCount = adminUnitPositions.Count(link => link.PositionId == position.PositionId)
								})
								.OrderBy(p => p.PositionName)
								.ToList();

			// Search runs in memory on the displayed name, as in GetPositionsBasicDetails.
			if (!string.IsNullOrWhiteSpace(query.Search))
				positions = positions.Where(d => d.SearchableText()
												  .Contains(query.Search, StringComparison.OrdinalIgnoreCase))
									 .ToList();

			// Sorting happens before the search, and Where keeps order, so the filtered list stays
			// sorted by name.
			return Task.FromResult<Result<List<Data>, Error>>(positions);
		}
	}
}
