/*
 * Returns the number and display name of each employee at one property, sorted by employee number
 * and optionally narrowed by a text search. Query requires the property id and is built through
 * Create. Handler reads the cluster preferences first and returns their error if that fails. It
 * then reads the property's employees and maps each to Data, which converts to
 * GetEmployeesBasicDetailsDTO.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Employees.Contracts;
using Sky.WelleRio.Domain.Employees;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq.Expressions;

namespace Sky.WelleRio.Application.Employees.Queries;

public static class GetEmployeesBasicDetails
{
    /// <summary>
    /// PropertyId is not nullable, so every call is limited to a single property.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id PropertyId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        public string? Search { get; private set; }

        private Query(Id propertyId, bool displayAlternateNames, string? search)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
            Search = search;
        }

        public static Query Create(Id propertyId, bool displayAlternateNames, string? search)
        {
            return new Query(propertyId, displayAlternateNames, search);
        }
    }

    public sealed class Data
    {
        public string? EmployeeNumber { get; set; }
        public string? EmployeeName { get; set; }

        /// <summary>
        /// Copies only the two fields, so the DTO carries whatever name was chosen in Handle.
        /// </summary>
        public GetEmployeesBasicDetailsDTO ToGetEmployeesBasicDetailsListDTO()
        {
            var result = new GetEmployeesBasicDetailsDTO
            {
                EmployeeNumber = this.EmployeeNumber,
                EmployeeName = this.EmployeeName
            };
            return result;
        }
    }

    public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Employee> employeeReadRepo,
                       GetClusterPreferences getClusterPreferences)
        {
            _employeeReadRepo = employeeReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);

            // Both the caller's flag and the cluster preference must be true for alternate names
            // to be used.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // Display names are computed on the entity, so the rows are read first and named here;
            // a blank alternate name falls back to the regular one.
            var employees = _employeeReadRepo.GetAll()
                .Where(employee => employee.PropertyId == query.PropertyId)
                .ToList()
                .Select(employee => new Data
                {
                    EmployeeNumber = employee.EmployeeNumber,
                    EmployeeName = isUseAlternateNames && !string.IsNullOrWhiteSpace(employee.DisplayNameAlternate) ? employee.DisplayNameAlternate : employee.DisplayName
                })
                .OrderBy(employee => employee.EmployeeNumber)
                .ToList();

            // Search matches number or name, ordinal and case-insensitive.
            if (!string.IsNullOrWhiteSpace(query.Search))
                employees = employees.Where(employee => $"{employee.EmployeeNumber} {employee.EmployeeName}".Contains(query.Search, StringComparison.OrdinalIgnoreCase)).ToList();

            // The search joins number and name with one space, so "07 ana" matches number "E07"
            // with name "Ana Lee". A property with no employees, or no matches, still gives a
            // successful empty list.
            return Task.FromResult<Result<List<Data>, Error>>(employees);
        }
    }
}
