/*
 * Searches one property's employees and employee collections together and returns them as one
 * name-sorted list. The handler reads cluster preferences first and returns their error on
 * failure, then loads both lists into memory, turns each employee and each collection into a Data
 * row whose name follows the alternate-name choice, keeps the rows containing the search text and
 * orders them by name. Data maps each row to EmployeeWithCollectionsBasicDetailsDTO.
 */
using System;
using System.Linq;
using MediatR;
using System.Collections.Generic;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Application.Employees.Contracts;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Application.Clusters.Queries.Common;

namespace Sky.WelleRio.Application.Employees.Queries
{
    public class GetEmployeeWithCollectionsBasicDetails
    {
        /// <summary>
        /// Holds the property id, the caller's wish for alternate names and the search text; the
        /// setters are private, so a Query is fixed once built through Create.
        /// </summary>
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            public Id PropertyId { get; private set; }
            public bool DisplayAlternateNames { get; private set; }
            public string Search { get; private set; }

            private Query(Id propertyId, bool displayAlternateNames, string search)
            {
                PropertyId = propertyId;
                DisplayAlternateNames = displayAlternateNames;
                Search = search;
            }

            public static Query Create(Id propertyId, bool displayAlternateNames, string search)
            {
                return new Query(propertyId, displayAlternateNames, search);
            }

        }


        /// <summary>
        /// EmployeeKey tells the two kinds apart: Type Item with the employee number, or Type
        /// Collection with the collection id as decimal text, such as "7" for id 7.
        /// </summary>
        public sealed class Data
        {
            public CollectionItemKey<string> EmployeeKey { get; set; } = null!;
            public string EmployeeName { get; set; } = null!;

            public EmployeeWithCollectionsBasicDetailsDTO ToEmployeeWithCollectionsBasicDetailsDTO() => new()
            {
                EmployeeKey = EmployeeKey,
                EmployeeName = EmployeeName
            };
        }


        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            #region Constructor
            private IReadOnlyRepository<Employee> _employeeReadRepo;
            private IReadOnlyRepository<EmployeeCollection> _employeeCollectionReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(
                IReadOnlyRepository<Employee> employeeReadRepo,
                IReadOnlyRepository<EmployeeCollection> employeeCollectionReadRepo,
                GetClusterPreferences getClusterPreferences
                )
            {
                _employeeReadRepo = employeeReadRepo;
                _employeeCollectionReadRepo = employeeCollectionReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }
            #endregion Constructor


            public async Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> envelope, CancellationToken cancellationToken)
            {
                #region Use Cluster Preferences
                // Preferences come first; on failure their error is returned before any repository
                // is read.
                var clusterPreferences = _getClusterPreferences.GetData();
                if (clusterPreferences.IsFailure) return clusterPreferences.Error;

                // Alternate names are used only when the request asks for them and the cluster
                // allows them; even then a blank alternate falls back to the main name, row by
                // row.
                bool isUseAlternateNames = envelope.Query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;
                #endregion Use Cluster Preferences

                // ToList materialises the property's employees before Select, so the name choice
                // and key building run in memory for each row.
                List<Data> searchableDataList = _employeeReadRepo
                    .GetAll().Where(e => e.PropertyId == envelope.Query.PropertyId).ToList()
                    .Select(e => new Data()
                    {
                        EmployeeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(e.DisplayNameAlternate) ? e.DisplayNameAlternate : e.DisplayName,
                        EmployeeKey = new CollectionItemKey<string> { Type = KeyType.Item, Key = e.EmployeeNumber },
                    })
                    .ToList();

                // The site's employee groups join the list as collection keys, searched by name
                // only.
                searchableDataList.AddRange(_employeeCollectionReadRepo
                    .GetAll().Where(c => c.PropertyId == envelope.Query.PropertyId).ToList()
                    .Select(c => new Data()
                    {
                        EmployeeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(c.CollectionNameAlternate) ? c.CollectionNameAlternate : c.CollectionName,
                        EmployeeKey = new CollectionItemKey<string> { Type = KeyType.Collection, Key = ((int)c.CollectionId).ToString() },
                    }));

                #region Get Data
                // Employees match when the search occurs in their name followed directly by their
                // number, collections only in their name; a null search becomes the empty string,
                // which every row contains. Example: name Ann Lee and number E12 give Ann LeeE12,
                // so e12 and leee1 both match but Lee E12 does not. Rows are then ordered by shown
                // name with the default, culture-sensitive string comparer, so employees and
                // collections interleave.
                List<Data> dataList = [.. searchableDataList
                    .Where(employee =>
                        (employee.EmployeeKey.Type == KeyType.Item ?
                            employee.EmployeeName + employee.EmployeeKey.Key : employee.EmployeeName)
                        .Contains(envelope.Query.Search ?? string.Empty, StringComparison.OrdinalIgnoreCase))
                    .OrderBy(e => e.EmployeeName)];
                #endregion Get Data

                // An empty list is still a success; the only failure path is the cluster
                // preferences.
                return Result.Success<List<Data>, Error>(dataList);
            }
        }
    }
}
