/*
 * Lists the admin unit levels of one property as pairs of level number and display name, sorted by
 * that name. A caller builds the request through Query.Create. Handler reads the cluster
 * preferences first and, if that lookup fails, passes back its error without touching the levels.
 * Otherwise it filters the level repository by property, picks the alternate or primary name for
 * each level and sorts the result. Each Data row can be turned into an
 * AdminUnitLevelBasicDetailsDTO.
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
public static class GetAdminUnitLevelBasicDeatils
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        /// <summary>
        /// The constructor is private, so Query.Create is the only way to build a request.
        /// </summary>
        private Query(Id propertyId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
        }
        public Id PropertyId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        public static Query Create(Id propertyId, bool displayAlternateNames)
        {
            return new(propertyId, displayAlternateNames);
        }


    }
    public sealed class Data
    {
        public int LevelNumber { get; set; }
        public string LevelName { get; set; }
        public AdminUnitLevelBasicDetailsDTO ToAdminUnitLevelBasicDetailsDTO()
        {
            return new AdminUnitLevelBasicDetailsDTO()
            {
                LevelNumber = LevelNumber,
                LevelName = LevelName
            };
        }
    }
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<AdminUnitLevel> _adminUnitLevelReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(IReadOnlyRepository<AdminUnitLevel> adminUnitLevelReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _adminUnitLevelReadRepo = adminUnitLevelReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }
        /// <summary>
        /// Runs synchronously and returns an already completed task; a property with no levels
        /// yields an empty list as a success, not an error.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var preferences = _getClusterPreferences.GetData();
            if (preferences.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(preferences.Error);

            // Alternate names need both switches, so a request that asks for them under
            // preferences that disallow them still gets primary names.
            bool isUseAlternateNames = query.DisplayAlternateNames && preferences.Value.UseAlternateNames;

            // Sorting is on the chosen name, not on LevelNumber. A level whose alternate name is
            // empty or whitespace keeps its primary name, so an alternate of " " with a primary of
            // "Floor" gives "Floor".
            var data = _adminUnitLevelReadRepo.GetAll()
                .Where(level => level.PropertyId.Equals(query.PropertyId))
                .Select(level => new Data
                {
                    LevelNumber = level.LevelNumber,
                    LevelName = (isUseAlternateNames && !string.IsNullOrWhiteSpace(level.LevelNameAlternate)) ? level.LevelNameAlternate : level.LevelName
                })
                .OrderBy(unit => unit.LevelName)
                .ToList();
            return Task.FromResult<Result<List<Data>, Error>>(data);
        }
    }
}
