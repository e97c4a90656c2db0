/*
 * Builds the admin unit list of one property, with each unit's head employee and head property and
 * counts of the units and employees below it. Handler reads the cluster preferences first. It then
 * loads the filtered units, a slim projection of all the property's units, per-unit employee
 * totals, candidate heads and every property into lists, and joins them per unit in memory. Each
 * Data row maps to an AdminUnitListDTO, where UnitsCount becomes AdminUnitsCount.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.AdminUnits.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Collections.Generic;
namespace Sky.WelleRio.Application.AdminUnits.Queries;
/// <summary>
/// Query for the list of admin units within one property, with head details and counts.
/// </summary>
public static class GetAdminUnits
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        public Id PropertyId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        /// <summary>
        /// Null keeps units in any active state; true or false keeps only units whose IsActive
        /// matches it.
        /// </summary>
        public bool? IsActive { get; private set; }
        /// <summary>
        /// The constructor is private, so Create is the only way to build a request.
        /// </summary>
        private Query(Id propertyId, bool displayAlternateNames, bool? isActive)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
            IsActive = isActive;
        }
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
        /// Counts the units below this one, not including the unit itself.
        /// </summary>
        public int UnitsCount { get; set; }
        /// <summary>
        /// Counts the employees assigned to this unit and to every unit below it.
        /// </summary>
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
        public Handler(IReadOnlyRepository<AdminUnit> adminUnitReadRepo, IReadOnlyRepository<Employee> employeeReadRepo, IReadOnlyRepository<Property> propertyReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _adminUnitReadRepo = adminUnitReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _propertyReadRepo = propertyReadRepo;
        }
        /// <summary>
        /// Runs synchronously and returns an already completed task; a failed preference lookup is
        /// the only error result.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // A failed preferences lookup is passed back as the error, and no unit is read.
            var preferences = _getClusterPreferences.GetData();
            if (preferences.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(preferences.Error);

            // Alternate names are used only when both the request and the cluster preferences
            // allow it; a blank alternate falls back to the primary name.
            bool isUseAlternateNames = query.DisplayAlternateNames && preferences.Value.UseAlternateNames;

            // These are the rows that are returned; they are materialised so that the per-unit
            // work below runs on lists.
            var units = _adminUnitReadRepo
                .GetAll()
                .Where(unit => unit.PropertyId == query.PropertyId && (!query.IsActive.HasValue || unit.IsActive == query.IsActive))
                .ToList();

            // Every unit of the property takes part in the counts, whatever its active state, so a
            // unit's counts do not change with the filter.
            var allUnits = _adminUnitReadRepo
                .GetAll()
                .Where(unit => unit.PropertyId == query.PropertyId)
                .Select(unit => new EmployeeDTO { propertyId = unit.PropertyId, adminUnitId = unit.AdminUnitId, NestedSet = unit.NestedSet })
                .ToList();

            // Employees with no unit are skipped, and the rest are grouped by integer unit id
            // after ToList, so three employees in unit 7 give an entry where 7 maps to 3. Units
            // without employees get no entry, and the TryGetValue below reads a missing entry as
            // zero.
            var employeesPerUnit = _employeeReadRepo
                .GetAll()
                .Where(employee => employee.PropertyId == query.PropertyId && employee.AdminUnitId != null)
                .Select(employee => employee.AdminUnitId)
                .ToList()
                .GroupBy(adminUnitId => (int)adminUnitId)
                .ToDictionary(g => g.Key, g => g.Count());

            // The head may be an employee of another property, so heads are matched on both the
            // head property and the employee number.
            var headNumbers = units.Where(unit => unit.AdminUnitHeadNumber != null).Select(unit => unit.AdminUnitHeadNumber).Distinct().ToList();
            // This lookup matches employee numbers across all properties, so it can return
            // employees from other properties; the per-unit search below keeps the one from the
            // unit's head property.
            var heads = _employeeReadRepo.GetAll().Where(employee => headNumbers.Contains(employee.EmployeeNumber)).ToList();
            // All properties are loaded, not only this one, because a unit's head property can
            // differ from the unit's own property.
            var properties = _propertyReadRepo.GetAll().ToList();

            // Each filtered unit is combined with the lists above, and the rows are sorted by the
            // chosen unit name.
            var data = units.Select(unit =>
            {
                // A unit's subtree is the unit itself plus every unit its nested set contains, so
                // the counts cover all levels below it.
                var subtree = allUnits
                    .Where(other => other.adminUnitId == (int)unit.AdminUnitId
                        || (unit.NestedSet != null && other.NestedSet != null && unit.NestedSet.Contains(other.NestedSet)))
                    .ToList();
                // Without a head property id, both the head property name and the symbol stay
                // null; an id with no matching property gives the same result.
                var headProperty = unit.AdminUnitHeadPropertyId == null ? null : properties.FirstOrDefault(p => (int)p.PropertyId == (int)unit.AdminUnitHeadPropertyId);
                // The head name also needs a head property id, so a unit with a head number but no
                // head property id still shows the number, with a null name.
                var head = unit.AdminUnitHeadPropertyId == null ? null : heads.FirstOrDefault(e => (int)e.PropertyId == (int)unit.AdminUnitHeadPropertyId && e.EmployeeNumber == unit.AdminUnitHeadNumber);
                // Example: a unit whose nested set holds two child units gives a subtree of three,
                // so UnitsCount is 2; with 4, 1 and 0 employees in those units, EmployeesCount is
                // 5. The id test and the nested-set test sit in one Where over allUnits, so a unit
                // that matches both still counts once.
                return new Data
                {
                    AdminUnitId = unit.AdminUnitId,
                    ParentAdminUnitId = unit.ParentAdminUnitId,
                    AdminUnitName = (isUseAlternateNames && !string.IsNullOrWhiteSpace(unit.AdminUnitNameAlternate)) ? unit.AdminUnitNameAlternate : unit.AdminUnitName,
                    AdminUnitHeadPropertyName = headProperty == null ? null : (isUseAlternateNames && !string.IsNullOrWhiteSpace(headProperty.PropertyNameAlternate)) ? headProperty.PropertyNameAlternate : headProperty.PropertyName,
                    AdminUnitHeadPropertySymbol = headProperty?.PropertySymbol,
                    AdminUnitHeadEmployeeNumber = unit.AdminUnitHeadNumber,
                    AdminUnitHeadEmployeeName = head == null ? null : (isUseAlternateNames && !string.IsNullOrWhiteSpace(head.EmployeeShortNameAlternate)) ? head.EmployeeShortNameAlternate : head.EmployeeShortName,
                    IsActive = unit.IsActive,
                    UnitsCount = subtree.Count - 1,
                    EmployeesCount = subtree.Sum(other => employeesPerUnit.TryGetValue(other.adminUnitId, out var count) ? count : 0)
                };
            })
            .OrderBy(unit => unit.AdminUnitName)
            .ToList();

            return Task.FromResult<Result<List<Data>, Error>>(data);
        }
        /// <summary>
        /// This is a private projection holding integer property and unit ids with a NestedSet,
        /// from which Handle counts the units and employees under each unit.
        /// </summary>
        private class EmployeeDTO
        {
            public int propertyId { get; set; }
            /// <summary>
            /// Holds the unit id as an int, the same key used in employeesPerUnit, so the sum can
            /// look up counts directly.
            /// </summary>
            public int adminUnitId { get; set; }
            public NestedSet NestedSet { get; set; }
        }
    }
}
