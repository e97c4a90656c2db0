/*
 * Describes one read request and its result rows. A Query carries a property id, an optional
 * employee state and a flag for alternate names. The Handler receives it through a QueryEnvelope
 * and answers with either a list of Data rows or an Error. The Handler holds read-only
 * repositories for admin units, employees and properties plus a GetClusterPreferences helper, all
 * given once through its constructor. Each Data row pairs an admin unit with its parent id and an
 * employee count, and can be turned into a GetAdminUnitsMainDetailsDTO.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Newtonsoft.Json;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.AdminUnits.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Employees.Contracts;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Employees;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Collections.Generic;
using EmployeeState = Sky.WelleRio.Application.Employees.Contracts.EmployeeState;

namespace Sky.WelleRio.Application.AdminUnits.Queries
{
    public static partial class GetAdminUnitsWithEmployeeCount
    {
        /// <summary>
        /// The constructor and the setters are private, so Create is the only way to build a Query,
        /// and a Query cannot change after it is built.
        /// </summary>
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            public Id PropertyId { get; private set; }
            /// <summary>
            /// Nullable, so a caller may pass no state at all.
            /// </summary>
            public EmployeeState? EmployeeState { get; private set; }
            public bool DisplayAlternateNames { get; private set; }

            private Query(Id propertyId, EmployeeState? employeeState, bool displayAlternateNames)
            {
                PropertyId = propertyId;
                EmployeeState = employeeState;
                DisplayAlternateNames = displayAlternateNames;
            }
            public static Query Create(Id propertyId, EmployeeState? employeeState, bool displayAlternateNames) => new Query(propertyId, employeeState, displayAlternateNames);
        }

        public sealed class Data
        {
            public string ParentAdminUnitId { get; set; }
            public int EmployeesCount { get; set; }

            /// <summary>
            /// Builds a new DTO on each call, copying the four fields one to one, so null ids or
            /// names pass through unchanged.
            /// </summary>
            public GetAdminUnitsMainDetailsDTO ToGetAdminUnitsMainDetailsDTO() => new GetAdminUnitsMainDetailsDTO()
            {
                AdminUnitId = AdminUnitId,
                ParentAdminUnitId = ParentAdminUnitId,
                AdminUnitName = AdminUnitName,
                EmployeesCount = EmployeesCount,
            };

            public string AdminUnitId { get; set; } = null;
            public string AdminUnitName { get; set; } = null;
        }

        public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            private IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
            private IReadOnlyRepository<Employee> _employeeReadRepo;
            public IReadOnlyRepository<Property> _propertyReadRepo;

            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IReadOnlyRepository<AdminUnit> adminUnitReadRepo, IReadOnlyRepository<Employee> employeeReadRepo, GetClusterPreferences getClusterPreferences, IReadOnlyRepository<Property> propertyReadRepo)
            {
                _adminUnitReadRepo = adminUnitReadRepo;
                _employeeReadRepo = employeeReadRepo;
                _getClusterPreferences = getClusterPreferences;
                _propertyReadRepo = propertyReadRepo;
            }
        }
    }
}
