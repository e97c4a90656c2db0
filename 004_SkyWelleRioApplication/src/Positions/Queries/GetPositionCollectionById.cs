using AutoMapper;
using CSharpFunctionalExtensions;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Positions.Contracts;
using Sky.WelleRio.Application.Validator;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Resources.Lang;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Positions.Queries;

/// <summary>
/// Groups the request, result shape and handler for reading one named collection of positions
/// within a property.
/// </summary>
public static class GetPositionCollectionById
{
	public sealed class Query : IQuery<Result<Data, Error>>
	{
		public Id PropertyId { get; private set; } = default!;
		public Id CollectionId { get; private set; } = default!;
		/// <summary>
		/// Alternate names are used only when this flag and the cluster preference are both true.
		/// </summary>
		public bool DisplayAlternateNames { get; private set; } = default!;

		private Query(Id propertyId, Id collectionId, bool displayAlternateNames)
		{
			PropertyId = propertyId;
			CollectionId = collectionId;
			DisplayAlternateNames = displayAlternateNames;
		}

		public static Query Create(Id propertyId, Id collectionId, bool displayAlternateNames) => new(propertyId, collectionId, displayAlternateNames);
	}

	/// <summary>
	/// Result of the query. CollectionNameAlternate stays null unless it is set.
	/// </summary>
	public sealed class Data
	{
		public string CollectionName { get; set; } = null!;
		public string? CollectionNameAlternate { get; set; } = null;
		public List<PositionBasicDetailsDTO> Positions { get; set; } = null!;
		/// <summary>
		/// Copies the fields into the outward DTO. The Positions list is passed by reference, not
		/// copied.
		/// </summary>
		public PositionCollectionDTO ToPositionCollectionDTO() => new()
		{
			CollectionName = CollectionName,
			CollectionNameAlternate = CollectionNameAlternate,
			Positions = this.Positions
		};
	}

	/// <summary>
	/// Reads collections and positions read-only and consults cluster preferences for name display.
	/// </summary>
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
	}
}
