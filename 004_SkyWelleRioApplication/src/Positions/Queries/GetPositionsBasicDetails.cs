/*
 * Lists a property's positions as pairs of ID and display name, sorted by that name, with optional
 * activity and search filters. Handler reads cluster preferences and returns their error on
 * failure. It then queries the property's positions, taking the alternate name only when both the
 * query and the preferences allow it, and applies the search text in memory after sorting. Data
 * maps to PositionBasicDetailsDTO, converting the Id to int.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Positions.Contracts;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Positions.Queries;

public static class GetPositionsBasicDetails
{
	public sealed class Query : IQuery<Result<List<Data>, Error>>
	{
		public Id PropertyId { get; private set; } = default!;
		public bool DisplayAlternateNames { get; private set; } = default!;
		/// <summary>
		/// Null keeps positions whatever their activity; true or false keeps only that state.
		/// </summary>
		public bool? IsActive { get; private set; } = default!;
		public string? Search { get; private set; }
		private Query(Id propertyId,
					  bool displayAlternateNames,
					  bool? isActive,
					  string? search)
		{
			PropertyId = propertyId;
			IsActive = isActive;
			Search = search;
			DisplayAlternateNames = displayAlternateNames;
		}
		public static Query Create(Id propertyId,
								   bool displayAlternateNames,
								   bool? isActive,
								   string? searchValue)
			=> new(propertyId, displayAlternateNames, isActive, searchValue);
	}

	public sealed class Data
	{
		public Id PositionId { get; set; } = null!;
		public string PositionName { get; set; } = null!;
		/// <summary>
		/// The displayed name is the only text that search compares against.
		/// </summary>
		public string SearchableText() => PositionName;
		public PositionBasicDetailsDTO ToPositionBasicDetailsDTO() => new()
		{
			PositionId = (int)PositionId,
			PositionName = PositionName
		};
	}
	public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
	{
		private readonly IReadOnlyRepository<Position> _positionReadRepo;
		private readonly GetClusterPreferences _getClusterPreferences;

		public Handler(IReadOnlyRepository<Position> positionReadRepo,
					   GetClusterPreferences getClusterPreferences)
		{
			_positionReadRepo = positionReadRepo;
			_getClusterPreferences = getClusterPreferences;
		}

		public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request,
													  CancellationToken cancellationToken)
		{
			var query = request.Query;
			var res = _getClusterPreferences.GetData();
			if (res.IsFailure)
				return Task.FromResult<Result<List<Data>, Error>>(res.Error);

			var preferences = res.Value;
			// Both switches must be on, e.g. the caller asking while the cluster preference is off
			// still gives primary names.
			var isUseAlternateNames = (query.DisplayAlternateNames && preferences.UseAlternateNames);

			// Keeps the property's positions, filtered by activity when a flag is given. An empty
			// or whitespace-only alternate name falls back to PositionName even with alternates
			// on.
			var positions = _positionReadRepo
								.GetAll()
								.Where(position =>
                                       position.PropertyId.Equals(query.PropertyId) &&
                                        (!query.IsActive.HasValue || position.IsActive == query.IsActive))
								.Select(position => new Data
								{
									PositionId = position.PositionId,
									PositionName = isUseAlternateNames &&
										!string.IsNullOrWhiteSpace(position.PositionNameAlternate)
										? position.PositionNameAlternate
										: position.PositionName,
								})
								.OrderBy(p => p.PositionName)?
								.ToList();


			// The substring match ignores case, e.g. "eng" keeps "Senior Engineer"; filtering
			// keeps the earlier sort order.
			if (!string.IsNullOrWhiteSpace(query.Search))
				positions = positions?.Where(d => d.SearchableText()
												   .Contains(query.Search, StringComparison.OrdinalIgnoreCase))?
									  .ToList();

			// No positions, or no search matches, still gives a successful empty list.
			return Task.FromResult<Result<List<Data>, Error>>(positions!);
		}
	}
}
