using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.AdminUnits.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Web.Exceptions.Dispatcher;
using System.Collections.Generic;
namespace Sky.WelleRio.Application.AdminUnits.Queries;
/// <summary>
/// Query for the list of admin units within one property, with head details and counts. Here
/// Handler has repositories but no Handle method.
/// </summary>
public static class GetAdminUnits
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id PropertyId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        /// <summary>
        /// A null IsActive means units are not filtered by active state. True or false asks for
        /// only units in that state.
        /// </summary>
        public bool? IsActive { get; private set; }
        private Query(Id propertyId, bool displayAlternateNames, bool? isActive)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
            IsActive = isActive;
        }
        /// <summary>
        /// Create is the only way to build a Query, because the constructor is private.
        /// </summary>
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
        public string AdminUnitHeadPropertyName { get; set; }
        public string AdminUnitHeadPropertySymbol { get; set; }
        public string AdminUnitHeadEmployeeNumber { get; set; }
        public string AdminUnitHeadEmployeeName { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// The DTO exposes this value as AdminUnitsCount, so the two names differ.
        /// </summary>
        public int UnitsCount { get; set; }
        public int EmployeesCount { get; set; }
        public AdminUnitListDTO ToAdminUnitListDTO()
        {
            return new AdminUnitListDTO()
            {
                AdminUnitId = AdminUnitId,
                ParentAdminUnitId = ParentAdminUnitId,
                AdminUnitName = AdminUnitName,
                AdminUnitHeadPropertyName = AdminUnitHeadPropertyName,
                AdminUnitHeadPropertySymbol = AdminUnitHeadPropertySymbol,
                AdminUnitHeadEmployeeNumber = AdminUnitHeadEmployeeNumber,
                AdminUnitHeadEmployeeName = AdminUnitHeadEmployeeName,
                EmployeesCount = EmployeesCount,
                AdminUnitsCount = UnitsCount,
                IsActive = IsActive
            };
        }
    }
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private IReadOnlyRepository<Employee> _employeeReadRepo;
        private IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        /// <summary>
        /// This takes repositories for units, employees and properties, plus the cluster
        /// preferences. The properties repository is assigned last, but the order has no effect.
        /// </summary>
        public Handler(IReadOnlyRepository<AdminUnit> adminUnitReadRepo, IReadOnlyRepository<Employee> employeeReadRepo, IReadOnlyRepository<Property> propertyReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _adminUnitReadRepo = adminUnitReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _propertyReadRepo = propertyReadRepo;
        }
        /// <summary>
        /// This is a private projection holding integer property and unit ids with a NestedSet.
        /// Handler does not use it anywhere.
        /// </summary>
        private class EmployeeDTO
        {
            public int propertyId { get; set; }
            public int adminUnitId { get; set; }
            public NestedSet NestedSet { get; set; }
        }
    }
}
