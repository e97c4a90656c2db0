/*
 * Lists a property's admin units as id, parent id and display name, optionally filtered by active
 * state and sorted by that name. Handler checks the cluster preferences first and, if that lookup
 * fails, returns its error without reading any units. Otherwise it filters, projects and sorts the
 * unit repository in one chain. Each Data row maps to an AdminUnitBasicDetailsDTO.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.AdminUnits.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Linq;
using System.Collections.Generic;
namespace Sky.WelleRio.Application.AdminUnits.Queries;
public static class GetAdminUnitsBasicDetails
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        /// <summary>
        /// The constructor is private, so Query.Create is the only way to build a request.
        /// </summary>
        private Query(Id propertyId, bool displayAlternateNames, bool? isActive)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
            IsActive = isActive;
        }
        public Id PropertyId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        /// <summary>
        /// Null means no filter; true or false keeps only units whose IsActive equals it.
        /// </summary>
        public bool? IsActive { get; private set; }
        public static Query Create(Id propertyId, bool displayAlternateNames, bool? isActive)
        {
            return new(propertyId, displayAlternateNames, isActive);
        }

    }
    public sealed class Data
    {
        public Id AdminUnitId { get; set; } = null;
        public string AdminUnitName { get; set; } = null;
        public Id ParentAdminUnitId { get; set; }
        public AdminUnitBasicDetailsDTO ToAdminUnitBasicDetailsDTO()
        {
            return new AdminUnitBasicDetailsDTO()
            {
                ParentAdminUnitId = ParentAdminUnitId,
                AdminUnitId = AdminUnitId,
                AdminUnitName = AdminUnitName,
            };
        }
    }
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(IReadOnlyRepository<AdminUnit> adminUnitReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _adminUnitReadRepo = adminUnitReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var preferences = _getClusterPreferences.GetData();
            if (preferences.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(preferences.Error);

            // Alternate names need both the request flag and the cluster preference; if either is
            // false, primary names are used.
            bool isUseAlternateNames = query.DisplayAlternateNames && preferences.Value.UseAlternateNames;


            // A unit whose alternate name is empty or whitespace keeps its primary name. Sorting
            // uses the chosen name, so with alternates on, one unit can sort under its alternate
            // while its neighbour sorts under its primary.
            var data = _adminUnitReadRepo
                .GetAll()
                .Where(unit => unit.PropertyId.Equals(query.PropertyId) && (!query.IsActive.HasValue || unit.IsActive == query.IsActive))
                .Select(unit => new Data
                {
                    ParentAdminUnitId = unit.ParentAdminUnitId,
                    AdminUnitId = unit.AdminUnitId,
                    AdminUnitName = (isUseAlternateNames && !string.IsNullOrWhiteSpace(unit.AdminUnitNameAlternate)) ? unit.AdminUnitNameAlternate : unit.AdminUnitName,
                })
                .OrderBy(unit => unit.AdminUnitName)
                .ToList();
            // When no units match, an empty list is returned as a success.
            return Task.FromResult<Result<List<Data>, Error>>(data);
        }
    }
}
