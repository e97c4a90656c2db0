/*
 * Lists the employees of one property as profile rows that can be filtered, searched and sorted. A
 * caller builds Query through Create with a GetEmployeeProfilesInfo; the handler reads cluster
 * preferences and returns their error on failure, narrows the property's employees by each set
 * filter, then loads them with lookup lists of admin units, positions, grades and position states
 * to build Data rows whose names follow the alternate-name choice. Rows are kept only where
 * SearchableText contains the search, then sorted, and each Data becomes an EmployeeProfilesDTO
 * through ToGetEmployeeProfilesDTO.
 */
using System;
using System.Linq;
using MediatR;
using System.Collections.Generic;
using Sky.NetCore.Model.Interfaces;
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Application.Employees.Contracts;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.NetCore.Model;
using Sky.WelleRio.Resources;
using EmployeeState = Sky.WelleRio.Application.Employees.Contracts.EmployeeState;


namespace Sky.WelleRio.Application.Employees.Queries
{
    /// <summary>
    /// Query, result row, filter set and handler for listing one site's employee profiles with
    /// filters, free-text search and sorting.
    /// </summary>
    public class GetEmployeesProfiles
    {
        /// <summary>
        /// Every setter is private and Create is the only way in, so a Query is fixed once built.
        /// The handler reads EmployeeProfilesInfo without a null check, so a null one throws there.
        /// </summary>
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            public Id PropertyId { get; private set; }
            public GetEmployeeProfilesInfo EmployeeProfilesInfo { get; private set; }
            public bool DisplayAlternateNames { get; private set; }
            public string Search { get; private set; }

            private Query(Id propertyId, GetEmployeeProfilesInfo employeesInfo, bool displayAlternateNames, string search)
            {
                PropertyId = propertyId;
                EmployeeProfilesInfo = employeesInfo;
                DisplayAlternateNames = displayAlternateNames;
                Search = search;
            }

            public static Query Create(Id propertyId, GetEmployeeProfilesInfo employeesInfo, bool displayAlternateNames, string search)
            {
                return new Query(propertyId, employeesInfo, displayAlternateNames, search);
            }

        }


        /// <summary>
        /// One profile row. EmployeeName carries the number, " | " and the name, as in E12 | Ann
        /// Lee, and the four lookup names can be null when the handler finds no matching lookup
        /// row.
        /// </summary>
        public sealed class Data
        {
            #region Employee Info
            public string EmployeeNumber { get; set; } = null!;
            public string EmployeeName { get; set; } = null!;
            public string EmployeePhotoKey { get; set; }
            public string AdminUnitName { get; set; } = null!;
            public string PositionName { get; set; } = null!;
            public string PositionStateName { get; set; } = null!;
            public string GradeName { get; set; } = null!;
            public DateOnly JoiningDate { get; set; }
            public DateOnly? TerminationDate { get; set; }
            #endregion Employee Info

            /// <summary>
            /// Joins number, shown name, admin unit, position, grade, position state and both dates
            /// into one space-separated string. Dates use dd/MM/yyyy, whose / is the current
            /// culture's date separator; a missing termination date and null names join as empty
            /// text. Because fields sit side by side, a search can span two of them: Sales Clerk
            /// matches admin unit Sales followed by position Clerk, and a single space matches
            /// every row.
            /// </summary>
            public string SearchableText()
            {
                string searchableText = string.Join(" ", [
                        EmployeeNumber, EmployeeName, AdminUnitName, PositionName, GradeName, PositionStateName, 
                        JoiningDate.ToString("dd/MM/yyyy"), 
                        TerminationDate == null? "" : TerminationDate.Value.ToString("dd/MM/yyyy"),
                    ]);

                return searchableText;
            }

            /// <summary>
            /// Copies the row field for field, so the DTO's EmployeeName keeps its number prefix.
            /// </summary>
            public EmployeeProfilesDTO ToGetEmployeeProfilesDTO() => new()
            {
                EmployeeNumber = EmployeeNumber,
                EmployeeName = EmployeeName,
                EmployeePhotoKey = EmployeePhotoKey,
                AdminUnitName = AdminUnitName,
                PositionName = PositionName,
                PositionStateName = PositionStateName,
                GradeName = GradeName,
                JoiningDate = JoiningDate,
                TerminationDate = TerminationDate,
            };
        }


        /// <summary>
        /// Filter and sort options. Each null date bound adds no condition, and an unset
        /// EmployeeState (0) adds no state condition.
        /// </summary>
        public class GetEmployeeProfilesInfo
        {
            /// <summary>
            /// Null means any admin unit; otherwise only employees with that admin unit id are
            /// kept.
            /// </summary>
            public int? AdminUnitId { get; set; }
            /// <summary>
            /// Its numeric value is used as the employee state id in the filter.
            /// </summary>
            public EmployeeState EmployeeState { get; set; }
            /// <summary>
            /// Both joining bounds are inclusive, and a From later than To leaves no rows.
            /// </summary>
            public DateOnly? FromJoiningDate { get; set; }
            public DateOnly? ToJoiningDate { get; set; }
            /// <summary>
            /// Setting either termination bound drops every employee with no termination date.
            /// </summary>
            public DateOnly? FromTerminationDate { get; set; }
            public DateOnly? ToTerminationDate { get; set; }
            /// <summary>
            /// Only Ascending sorts upward; any other value sorts downward when a sort key applies.
            /// </summary>
            public SortDirection SortDirection { get; set; }
            public SortBy SortBy { get; set; }
        }


        /// <summary>
        /// Builds the database filter and column selection, loads the rows with their admin unit,
        /// position, grade and position state, then searches and sorts them in memory.
        /// </summary>
        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            #region Constructor
            private IReadOnlyRepository<Employee> _employeeReadRepo;
            private IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;
            private IReadOnlyRepository<Domain.Positions.Position> _positionReadRepo;
            private IReadOnlyRepository<Domain.Grades.Grade> _gradeReadRepo;
            private IReadOnlyRepository<Domain.Positions.PositionState> _positionStateReadRepo;
            private IReadOnlyRepository<Domain.AdminUnits.AdminUnit> _adminUnitReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(
                IReadOnlyRepository<Employee> employeeReadRepo,
                IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo,
                IReadOnlyRepository<Domain.Positions.Position> positionReadRepo,
                IReadOnlyRepository<Domain.Grades.Grade> gradeReadRepo,
                IReadOnlyRepository<Domain.Positions.PositionState> positionStateReadRepo,
                IReadOnlyRepository<Domain.AdminUnits.AdminUnit> adminUnitReadRepo,
                GetClusterPreferences getClusterPreferences
                )
            {
                _employeeReadRepo = employeeReadRepo;
                _propertyReadRepo = propertyReadRepo;
                _positionReadRepo = positionReadRepo;
                _positionStateReadRepo = positionStateReadRepo;
                _gradeReadRepo = gradeReadRepo;
                _adminUnitReadRepo = adminUnitReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }
            #endregion Constructor


            /// <summary>
            /// Returns the preferences' error without touching any repository when they fail;
            /// otherwise the result is a success, possibly holding an empty list.
            /// </summary>
            public async Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> envelope, CancellationToken cancellationToken)
            {
                #region Use Cluster Preferences
                var clusterPreferences = _getClusterPreferences.GetData();
                if (clusterPreferences.IsFailure) return clusterPreferences.Error;

                // Both the request and the cluster preference must allow alternate names before
                // they are used for the names shown.
                bool isUseAlternateNames = envelope.Query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;
                #endregion Use Cluster Preferences

                #region Update Conditions
                // Every later condition is added with Where, so each filter narrows the site's
                // employees and none widens them.
                var info = envelope.Query.EmployeeProfilesInfo;
                // LINQ defers these Where calls, so nothing is read until employees.ToList()
                // below, and all conditions then apply together.
                var employees = _employeeReadRepo.GetAll().Where(e => e.PropertyId == envelope.Query.PropertyId);

                if (info.AdminUnitId != null)
                {
                    // The nullable int becomes an Id once, outside the lambda, so it compares with
                    // e.AdminUnitId as an Id.
                    var adminUnitId = Id.Of(info.AdminUnitId.Value);
                    employees = employees.Where(e => e.AdminUnitId == adminUnitId);
                }

                // An unset state (0, no member) plays the part of "all" and adds no condition.
                if (info.EmployeeState != default)
                {
                    // The enum's number is taken as the state id, so each member's value must
                    // equal the stored EmployeeStateId; a member worth 2 keeps rows whose state id
                    // is 2.
                    var employeeStateId = Id.Of((int)info.EmployeeState);
                    employees = employees.Where(e => e.EmployeeStateId == employeeStateId);
                }

                // Inclusive lower bound: an employee who joined on the From day is kept.
                if (info.FromJoiningDate != null)
                    employees = employees.Where(e => e.JoiningDate >= info.FromJoiningDate.Value);

                if (info.ToJoiningDate != null)
                    employees = employees.Where(e => e.JoiningDate <= info.ToJoiningDate.Value);

                // The null check keeps employees without a termination date out once a termination
                // bound is given.
                if (info.FromTerminationDate != null)
                    employees = employees.Where(e => e.TerminationDate != null && e.TerminationDate >= info.FromTerminationDate.Value);

                if (info.ToTerminationDate != null)
                    employees = employees.Where(e => e.TerminationDate != null && e.TerminationDate <= info.ToTerminationDate.Value);
                #endregion Update Conditions

                #region Get Data
                // The admin units, positions and grades of the site and the position states are
                // read once, because each row shows their names.
                var adminUnits = _adminUnitReadRepo.GetAll().Where(a => a.PropertyId == envelope.Query.PropertyId).ToList();
                var positions = _positionReadRepo.GetAll().Where(p => p.PropertyId == envelope.Query.PropertyId).ToList();
                var grades = _gradeReadRepo.GetAll().Where(g => g.PropertyId == envelope.Query.PropertyId).ToList();
                // Position states are loaded in full, not per property, and matched by ID.
                var positionStates = _positionStateReadRepo.GetAll().ToList();

                // ToList runs the employee query; each row then scans the four in-memory lists
                // with FirstOrDefault, so the work grows with rows times lookup sizes, and the
                // first match wins if an id repeats.
                List<Data> dataList = employees.ToList()
                    .Select(e =>
                    {
                        // An employee with no admin unit gets no match, so its AdminUnitName stays
                        // null.
                        var adminUnit = adminUnits.FirstOrDefault(a => e.AdminUnitId != null && a.AdminUnitId == e.AdminUnitId);
                        var position = positions.FirstOrDefault(p => p.PositionId == e.PositionId);
                        var grade = grades.FirstOrDefault(g => g.GradeId == e.GradeId);
                        var positionState = positionStates.FirstOrDefault(s => s.ID == e.PositionStateId);
                        // Each name uses its alternate only when alternates are on and that
                        // alternate is not blank, otherwise the main name, and null when the
                        // lookup row is missing. Example: employee E12 with alternates on but a
                        // blank alternate shows E12 | followed by DisplayName.
                        return new Data()
                        {
                            EmployeeNumber = e.EmployeeNumber,
                            EmployeeName = e.EmployeeNumber + " | " + (isUseAlternateNames && !string.IsNullOrWhiteSpace(e.DisplayNameAlternate) ? e.DisplayNameAlternate : e.DisplayName),

                            EmployeePhotoKey = e.PhotoKey,
                            AdminUnitName = adminUnit == null ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(adminUnit.AdminUnitNameAlternate) ? adminUnit.AdminUnitNameAlternate : adminUnit.AdminUnitName,
                            PositionName = position == null ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(position.PositionNameAlternate) ? position.PositionNameAlternate : position.PositionName,
                            PositionStateName = positionState == null ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(positionState.NameAlternate) ? positionState.NameAlternate : positionState.Name,
                            GradeName = grade == null ? null : isUseAlternateNames && !string.IsNullOrWhiteSpace(grade.GradeNameAlternate) ? grade.GradeNameAlternate : grade.GradeName,

                            JoiningDate = e.JoiningDate,
                            TerminationDate = e.TerminationDate
                        };
                    })
                    .ToList();
                #endregion Get Data

                #region Search
                // Ordinal, case-insensitive containment; a null search becomes the empty string
                // and keeps every row.
                dataList = [.. dataList
                    .Where(e => e.SearchableText().Contains(envelope.Query.Search ?? string.Empty, StringComparison.OrdinalIgnoreCase))];
                #endregion Search

                #region Sorting
                // An unset SortBy keeps the order the rows came back in. The shown name starts with
                // the number and " | ", which are skipped so that the rows sort by the name. Any
                // direction other than Ascending sorts from the last value to the first.
                Func<Data, object> sortKey = envelope.Query.EmployeeProfilesInfo.SortBy switch
                {
                    SortBy.EmployeeNumber => e => e.EmployeeNumber,
                    SortBy.EmployeeName => e => e.EmployeeName[(e.EmployeeNumber.Length + 3)..],
                    SortBy.JoiningDate => e => e.JoiningDate,
                    SortBy.TerminationDate => e => e.TerminationDate,
                    SortBy.AdminUnitName => e => e.AdminUnitName,
                    SortBy.PositionName => e => e.PositionName,
                    SortBy.GradeName => e => e.GradeName,
                    _ => null
                };
                // OrderBy and OrderByDescending are stable, so equal keys keep their loaded order.
                // Keys go through the default object comparer: strings compare
                // culture-sensitively, and null names or termination dates come first ascending
                // and last descending. For EmployeeName the slice starts at the number's length
                // plus 3, so E12 | Ann Lee gives 3 + 3 = 6 and sorts on Ann Lee.
                if (sortKey != null)
                    dataList = envelope.Query.EmployeeProfilesInfo.SortDirection == SortDirection.Ascending
                        ? [.. dataList.OrderBy(sortKey)]
                        : [.. dataList.OrderByDescending(sortKey)];
                #endregion Sorting

                // The success holds the rows in their final filtered, searched and sorted order.
                return Result.Success<List<Data>, Error>(dataList);
            }
        }
    }
}
