/*
 * Finds the current employees of a property whom a user can reach through the admin units of the
 * roles they hold today. It returns name, number, unit, position and photo key for each. A Query
 * comes in two forms: one narrows by admin unit, position, grade and position state, the other
 * picks one employee number. The handler resolves roles to admin units and loads the matching
 * employees, then applies the remaining filters in memory. Unit and position names come from lists
 * loaded once per call, and the rows are sorted by employee number.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetEmployees
{
    public sealed class Query
        : IQuery<Result<List<Data>, Error>>
    {
        /// <summary>
        /// Filter form: any filter may be null to skip it, and EmployeeNumber stays null, so Handle
        /// applies these filters.
        /// </summary>
        private Query(
            Id propertyId,
            Id userId,
            bool displayAlternateNames,
            Id adminUnitId,
            CollectionItemKey<int> position,
            CollectionItemKey<int> grade,
            PositionStates? positionState)
        {
            PropertyId = propertyId;
            UserId = userId;
            DisplayAlternateNames = displayAlternateNames;
            AdminUnitId = adminUnitId;
            PositionKey = position;
            GradeKey = grade;
            PositionState = positionState;
        }

        /// <summary>
        /// Number form: position, grade and state stay unset, and Handle skips them whenever
        /// EmployeeNumber is non-null.
        /// </summary>
        private Query(
            Id propertyId,
            Id userId,
            bool displayAlternateNames,
            string employeeNumber)
        {
            PropertyId = propertyId;
            UserId = userId;
            DisplayAlternateNames = displayAlternateNames;
            EmployeeNumber = employeeNumber;
        }

        public Id PropertyId { get; set; }

        public Id UserId { get; set; }

        /// <summary>
        /// Null means every admin unit reached through the user's roles.
        /// </summary>
        public Id AdminUnitId { get; set; }

        /// <summary>
        /// Holds either one position id or a collection id, told apart by its Type in Handle;
        /// GradeKey works the same way for grades.
        /// </summary>
        public CollectionItemKey<int> PositionKey { get; set; }

        public CollectionItemKey<int> GradeKey { get; set; }

        public PositionStates? PositionState { get; set; }

        public string? EmployeeNumber { get; set; }

        public bool DisplayAlternateNames { get; set; }

        public static Query Create(
            Id propertyId,
            Id userId,
            bool displayAlternateNames,
            Id adminUnitId,
            CollectionItemKey<int> position,
            CollectionItemKey<int> grade,
            PositionStates? positionState) =>
            new(propertyId, userId, displayAlternateNames, adminUnitId, position, grade, positionState);

        public static Query Create(
            Id propertyId,
            Id userId,
            bool displayAlternateNames,
            string employeeNumber) =>
            new(propertyId, userId, displayAlternateNames, employeeNumber);
    }

    public sealed class Data
    {
        public string? EmployeeName { get; set; }

        public string? EmployeeNumber { get; set; }

        public string? AdminUnitName { get; set; }

        public string? PositionName { get; set; }

        public string? EmployeePhotoKey { get; set; }

        public EmployeeMainDetailsDTO ToEmployeeMainDetailsDTO()
        {
            return new EmployeeMainDetailsDTO
            {
                EmployeeNumber = EmployeeNumber,
                EmployeeName = EmployeeName,
                AdminUnitName = AdminUnitName,
                PositionName = PositionName,
                EmployeePhotoKey = EmployeePhotoKey
            };
        }
    }

    public sealed class Handler
            : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<UserRole> _userRoleReadRepo;
        private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private readonly IReadOnlyRepository<Grade> _gradeReadRepo;
        private readonly IReadOnlyRepository<GradeCollectionItem> _gradeCollectionReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly IReadOnlyRepository<PositionState> _positionStateReadRepo;
        private readonly IReadOnlyRepository<PositionCollectionItem> _positionCollectionReadRepo;
        private readonly IReadOnlyRepository<RoleAdminUnit> _roleAdminUnitReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(
            IReadOnlyRepository<Employee> employeeReadRepo,
            IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
            IReadOnlyRepository<Grade> gradeReadRepo,
            IReadOnlyRepository<GradeCollectionItem> gradeCollectionReadRepo,
            IReadOnlyRepository<Position> positionReadRepo,
            IReadOnlyRepository<PositionState> positionStateReadRepo,
            IReadOnlyRepository<PositionCollectionItem> positionCollectionReadRepo,
            IReadOnlyRepository<UserRole> userRoleReadRepo,
            IReadOnlyRepository<RoleAdminUnit> roleAdminUnitReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _roleAdminUnitReadRepo = roleAdminUnitReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _userRoleReadRepo = userRoleReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _adminUnitReadRepo = adminUnitReadRepo;
            _positionReadRepo = positionReadRepo;
            _positionCollectionReadRepo = positionCollectionReadRepo;
            _gradeCollectionReadRepo = gradeCollectionReadRepo;
            _gradeReadRepo = gradeReadRepo;
            _positionStateReadRepo = positionStateReadRepo;
        }

        /// <summary>
        /// Ids flow through three stages: active role ids, their admin unit ids, then current
        /// employees in those units. An empty stage yields an empty list, not an error. All work
        /// runs synchronously and is wrapped with Task.FromResult.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);
            var useAlt = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // As in PostAppraisals: the user may ask for the current employees of the units of
            // every role they hold today in the property, narrowed to one unit when asked.
            var currentDate = DateOnly.FromDateTime(DateTime.UtcNow);
            var roleIds = _userRoleReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && x.UserId == query.UserId && currentDate >= x.DatePeriod.StartDate &&
                            (!x.DatePeriod.EndDate.HasValue || currentDate <= x.DatePeriod.EndDate.Value)).Select(x => x.RoleId).ToList();
            // Unit ids are fetched first and then narrowed in memory to AdminUnitId when one is
            // given; a requested unit that none of the roles reaches leaves the list empty.
            var roleAdminUnitIds = _roleAdminUnitReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && roleIds.Contains(x.RoleId)).Select(x => x.AdminUnitId).ToList()
                .Where(id => query.AdminUnitId == null || id == query.AdminUnitId).ToList();
            // Only employees in the current state and in one of the reachable units are loaded;
            // every later filter works on this list in memory.
            var employees = _employeeReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && x.EmployeeStateId == EmployeeState.Current.ID && roleAdminUnitIds.Contains(x.AdminUnitId))
                .ToList();

            // An employee number replaces the other filters: position, grade and state are not
            // checked, though the unit scope above still applies.
            if (query.EmployeeNumber != null)
                employees = employees.Where(e => e.EmployeeNumber == query.EmployeeNumber).ToList();
            else
            {
                // A key is either one item or a collection, whose items are then all accepted.
                if (query.PositionKey != null)
                {
                    // For example, a Collection key with Key 5 accepts every PositionId listed
                    // under collection 5 in this property; any other key type treats 5 as the
                    // position id itself.
                    var positionIds = query.PositionKey.Type == KeyType.Collection
                        ? _positionCollectionReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId && x.CollectionId == Id.Of(query.PositionKey.Key)).Select(x => x.PositionId).ToList()
                        : new List<Id> { Id.Of(query.PositionKey.Key) };
                    employees = employees.Where(e => positionIds.Contains(e.PositionId)).ToList();
                }
                if (query.GradeKey != null)
                {
                    // Same rule as for positions: a collection key expands to its grade ids, and
                    // any other key is taken as one grade id.
                    var gradeIds = query.GradeKey.Type == KeyType.Collection
                        ? _gradeCollectionReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId && x.CollectionId == Id.Of(query.GradeKey.Key)).Select(x => x.GradeId).ToList()
                        : new List<Id> { Id.Of(query.GradeKey.Key) };
                    employees = employees.Where(e => gradeIds.Contains(e.GradeId)).ToList();
                }
                if (query.PositionState != null)
                    employees = employees.Where(e => (int)e.PositionStateId == (int)query.PositionState).ToList();
            }

            // Units and positions of the property are loaded once and searched per employee
            // instead of being queried for each one; a missing match leaves that name null.
            var adminUnits = _adminUnitReadRepo.GetAll().Where(u => u.PropertyId == query.PropertyId).ToList();
            var positions = _positionReadRepo.GetAll().Where(p => p.PropertyId == query.PropertyId).ToList();

            var result = employees.Select(e =>
            {
                var adminUnit = adminUnits.FirstOrDefault(u => u.AdminUnitId == e.AdminUnitId);
                var position = positions.FirstOrDefault(p => p.PositionId == e.PositionId);
                return new Data
                {
                    EmployeeName = useAlt && !string.IsNullOrWhiteSpace(e.DisplayNameAlternate) ? e.DisplayNameAlternate : e.DisplayName,
                    EmployeeNumber = e.EmployeeNumber,
                    AdminUnitName = adminUnit == null ? null : useAlt && !string.IsNullOrWhiteSpace(adminUnit.AdminUnitNameAlternate) ? adminUnit.AdminUnitNameAlternate : adminUnit.AdminUnitName,
                    PositionName = position == null ? null : useAlt && !string.IsNullOrWhiteSpace(position.PositionNameAlternate) ? position.PositionNameAlternate : position.PositionName,
                    EmployeePhotoKey = e.PhotoKey
                };
            })
            .OrderBy(d => d.EmployeeNumber)
            .ToList();

            return Task.FromResult<Result<List<Data>, Error>>(result);
        }
    }
}
