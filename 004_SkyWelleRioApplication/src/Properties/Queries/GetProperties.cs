/*
 * Lists the properties of the current cluster and can filter them by a search term. Each
 * property's name is its alternate name when both the caller and the cluster preferences ask for
 * alternate names. The handler first loads the cluster preferences, and if that fails it returns
 * the same error unchanged. It then projects each property into a Data row, optionally filters the
 * rows, and sorts them by the name it chose. Data can be turned into a list DTO for the response.
 */
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Properties.Contracts;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading; 
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Properties.Queries;

public static class GetProperties
{
    /// <summary>
    /// An immutable query that can only be built through Create. It carries the caller's wish for
    /// alternate names and the optional search text.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(bool displayAlternateNames, string search)
        {
            DisplayAlternateNames = displayAlternateNames;
            Search = search;
        }

        public bool DisplayAlternateNames { get; private set; }

        /// <summary>
        /// Null, empty or whitespace-only text means no filtering, because the handler checks it
        /// with IsNullOrWhiteSpace before searching.
        /// </summary>
        public string Search { get; private set; }

        public static Query Create(bool displayAlternateNames, string search)
        {
            return new Query(displayAlternateNames, search);
        }
    }

    public sealed class Data
    {
        public Id PropertyId { get; set; } = null!;
        public string PropertyName { get; set; } = null!;
        public string? Logo { get; set; }

        /// <summary>
        /// Uses the explicit conversion of the Id value object to int, because the DTO carries a
        /// plain integer.
        /// </summary>
        public PropertyListDTO ToPropertyListDTO()
        {
            return new PropertyListDTO
            {
                PropertyId = (int)PropertyId,
                PropertyName = PropertyName,
                Logo = Logo
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(IReadOnlyRepository<Property> propertyReadRepo,
                       GetClusterPreferences getClusterPreferences)
        {
            _propertyReadRepo = propertyReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var queryModel = request.Query;

            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult(Result.Failure<List<Data>, Error>(clusterPreferences.Error));

            // Alternate names apply only when both the request flag and the cluster setting are
            // true. If either is false, rows show PropertyName.
            var useAlternateNames = queryModel.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // Keeps only properties of the cluster from the preferences. Even with alternate names
            // on, a blank alternate falls back to PropertyName. For example, with the flag on,
            // PropertyNameAlternate "  " gives PropertyName.
            var result = _propertyReadRepo.GetAll().Where(p => p.ClusterId == clusterPreferences.Value.ClusterId)
                                                   .Select(data => new Data
                                                   {
                                                       PropertyId = data.PropertyId,
                                                       PropertyName = useAlternateNames && !string.IsNullOrWhiteSpace(data.PropertyNameAlternate) ? 
                                                                          data.PropertyNameAlternate : data.PropertyName,
                                                       Logo = data.LogoKey
                                                   });

            // The search runs on the name already chosen for display. With alternate names on, a
            // property matches by its alternate name and not by its primary one. The term is
            // trimmed before matching.
            if (!string.IsNullOrWhiteSpace(queryModel.Search))
                result = result.Search(f => f.PropertyName).Containing(queryModel.Search.Trim());

            // Sorting happens after filtering and uses the displayed name. ToList builds the final
            // list, which is returned in an already completed task.
            return Task.FromResult(Result.Success<List<Data>, Error>(result.OrderBy(p => p.PropertyName).ToList()));
        }
    }

}
