/*
 * Loads one position collection of a property with the positions it lists, and returns the
 * collection's names plus each position's ID and display name, sorted by that name. Handler reads
 * cluster preferences first, then finds the collection by property and collection ID, then
 * resolves the collection items' position IDs against the position repository. A preferences
 * failure or a missing collection ends the call with a failed Result.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Positions.Contracts;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Positions.Queries;

public static class GetPositionCollectionById
{
	/// <summary>
	/// Callers must go through Create, because the constructor is private; the private setters keep
	/// the query fixed once built.
	/// </summary>
	public sealed class Query : IQuery<Result<Data, Error>>
	{
		public Id PropertyId { get; private set; } = default!;
		public Id CollectionId { get; private set; } = default!;
		public bool DisplayAlternateNames { get; private set; } = default!;

		private Query(Id propertyId, Id collectionId, bool displayAlternateNames)
		{
			PropertyId = propertyId;
			CollectionId = collectionId;
			DisplayAlternateNames = displayAlternateNames;
		}

		public static Query Create(Id propertyId, Id collectionId, bool displayAlternateNames) => new(propertyId, collectionId, displayAlternateNames);
	}

	public sealed class Data
	{
		public string CollectionName { get; set; } = null!;
		/// <summary>
		/// Copied unchanged from the collection and not switched by the alternate-name setting, so
		/// callers receive both collection names.
		/// </summary>
		public string? CollectionNameAlternate { get; set; } = null;
		public List<PositionBasicDetailsDTO> Positions { get; set; } = null!;
		public PositionCollectionDTO ToPositionCollectionDTO() => new()
		{
			CollectionName = CollectionName,
			CollectionNameAlternate = CollectionNameAlternate,
			Positions = this.Positions
		};
	}

	public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
	{
		private readonly IReadOnlyRepository<PositionCollection> _positionCollectionReadRepo;
		private readonly IReadOnlyRepository<Position> _positionReadRepo;
		private readonly GetClusterPreferences _getClusterPreferences;
		public Handler(IReadOnlyRepository<PositionCollection> positionCollectionReadRepo,
						  IReadOnlyRepository<Position> positionReadRepo,
						  GetClusterPreferences getClusterPreferences)
		{
			_positionCollectionReadRepo = positionCollectionReadRepo;
			_positionReadRepo = positionReadRepo;
			_getClusterPreferences = getClusterPreferences;
		}

		public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
		{
			var query = request.Query;

			// Preferences are read first, so their failure is returned even for a collection that
			// does not exist.
			var clusterPreferences = _getClusterPreferences.GetData();
			if (clusterPreferences.IsFailure)
				return Task.FromResult(Result.Failure<Data, Error>(clusterPreferences.Error));

			// Alternate names need both switches, e.g. DisplayAlternateNames true but
			// UseAlternateNames false gives primary names.
			var useAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

			var positionCollection = _positionCollectionReadRepo
				.Find(new PositionCollectionPKSpecificationWithItems(query.PropertyId, query.CollectionId))
				.TryFirst();

			// TryFirst yields a Maybe; when nothing matches, the not-found error names the key as
			// both IDs joined by " - ".
			if (positionCollection.HasNoValue)
				return Task.FromResult(Result.Failure<Data, Error>(Error.NotFound("PositionCollection", "PositionCollection", $"{query.PropertyId} - {query.CollectionId}")));

			// Items whose position is missing from the property are dropped, as in
			// GetEmployeeCollectionById.
			var positionIds = positionCollection.Value.PositionCollectionItems.Select(item => item.PositionId).ToList();
			// Filtering on PropertyId as well as the ID list keeps out positions of other
			// properties whose IDs match. Because the query runs over positions rather than items,
			// a position listed twice appears once. Whitespace-only alternate names fall back to
			// PositionName, and the sort uses whichever name was chosen.
			var positions = _positionReadRepo.GetAll()
				.Where(position => position.PropertyId == query.PropertyId && positionIds.Contains(position.PositionId))
				.Select(position => new PositionBasicDetailsDTO
				{
					PositionId = position.PositionId,
					PositionName = useAlternateNames && !string.IsNullOrWhiteSpace(position.PositionNameAlternate) ? position.PositionNameAlternate : position.PositionName
				})
				.OrderBy(p => p.PositionName)
				.ToList();

			// The task is already completed; all repository reads above run synchronously, and the
			// cancellation token is not consulted.
			return Task.FromResult(Result.Success<Data, Error>(new Data
			{
				CollectionName = positionCollection.Value.CollectionName,
				CollectionNameAlternate = positionCollection.Value.CollectionNameAlternate,
				Positions = positions
			}));
		}
	}
}
