/*
 * Lists the appraisal rules of one property, ordered by rule number, with each id turned into a
 * display name and an optional text search applied. Handler reads the cluster preferences, loads
 * each lookup table into memory once, and then builds one Data row per rule from those lists, so
 * name resolution adds no query per rule. Filtering happens after the names are resolved:
 * SearchableText joins a row's names and numbers, and the search term is matched against it,
 * ignoring case. Data.ToAppraisalRulesListDTO then shapes a row for the contract, joining the
 * appraisee number and name.
 */
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.AppraisalRules.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq.Expressions;
using Data = Sky.WelleRio.Application.AppraisalRules.Queries.GetAppraisalRules.Data;

namespace Sky.WelleRio.Application.AppraisalRules.Queries
{
    public static class GetAppraisalRules
    {
        /// <summary>
        /// Request for one property's rules; a null or blank Search returns every rule.
        /// </summary>
        public sealed class Query : IQuery<Result< List<Data>,Error>>
        {
            private Query(Id propertyId, bool displayAlternateNames, string search) {
                PropertyId = propertyId;
                DisplayAlternateNames = displayAlternateNames;
	            Search = search;
			}
            /// <summary>
            /// Unlike the other two properties, this setter is public, so the value can change
            /// after Create.
            /// </summary>
            public Id PropertyId { get; set; }
            public bool DisplayAlternateNames { get; private set; }
			public string Search { get; private set; }
			public static Query Create(Id propertyId, bool displayAlternateNames, string search)
            {
                return new Query(propertyId, displayAlternateNames, search);
            }
        }

        /// <summary>
        /// One list row. Names are already resolved strings, and the appraiser's property is shown
        /// by its symbol as well as its id.
        /// </summary>
        public sealed class Data
        {     

            public int PropertyId { get; set; }
            public int RuleId { get; set; }
            public int RuleNumber { get; set; }
            public string? AdminUnitName { get; set; }
            public string? PositionName { get; set; }
            public string? PositionCollectionName { get; set; }
            public string? PositionStateName { get; set; }
            public string? GradeName { get; set; }
            public string? GradeCollectionName { get; set; }
            public string? AppraiseeEmployeeNumber { get; set; }
            public string? AppraiseeEmployeeName { get; set; }
            public string? AppraiseeCollectionName { get; set; }
            public int? AppraiserPropertyId { get; set; }
            public string? AppraiserPropertySymbol { get; set; }
            public string? AppraiserEmployeeNumber { get; set; }
            public string? AppraiserEmployeeName { get; set; }

            public string? AdminUnitLevelName { get; set; }
            public string? DesignationName { get; set; }
			/// <summary>
			/// Builds the text the search runs over: appraisee-side names and number first, then
			/// the rule number, then the appraiser-side fields.
			/// </summary>
			public string SearchableText()
			{
				var appraiseeText = AdminUnitName + " " + GradeName + " " + GradeCollectionName + " " + PositionName 
                    + " " + PositionStateName + " " + PositionCollectionName + " " 
                    + AppraiseeEmployeeName + " " + AppraiseeCollectionName + " "
                    + AppraiseeEmployeeNumber;

				// This text is blank only when every appraisee-side field is null or empty,
				// because the separators alone are whitespace. Such a rule gets the words "Apply
				// on all", so a search for them finds it; for example, rule 7 with no appraisee
				// scope gives "Apply on all", the blank separators and "7".
				if (string.IsNullOrWhiteSpace(appraiseeText))
				{
					appraiseeText = "Apply on all " + appraiseeText + " " + RuleNumber.ToString();
				}
				else
				{
					appraiseeText = appraiseeText + " " + RuleNumber.ToString();
				}

				 // Appraiser number, level, designation and appraiser name are appended directly
				 // after the rule number text, each followed by a space.
				 return appraiseeText +AppraiserEmployeeNumber + " "
                     + AdminUnitLevelName + " " + DesignationName + " "
                     + AppraiserEmployeeName + " ";
			}

			/// <summary>
			/// AppraiseeName is "number | name" only for a single appraisee; rules scoped to an
			/// employee collection leave it null and carry the collection name in
			/// AppraiseeCollectionName.
			/// </summary>
			public AppraisalRulesListDTO ToAppraisalRulesListDTO()
            {
                return new AppraisalRulesListDTO
                {
                    RuleId = RuleId,
                    RuleNumber = RuleNumber,
                    AdminUnitName = AdminUnitName,
                    PositionName = PositionName,
                    GradeName = GradeName,
                    PositionStateName = PositionStateName,
                    PropertyId = PropertyId,
                    GradeCollectionName = GradeCollectionName,
                    PositionCollectionName = PositionCollectionName,
                    AppraiserEmployeeNumber = AppraiserEmployeeNumber,
                    AppraiserPropertyId = AppraiserPropertyId,
                    AppraiserPropertySymbol = AppraiserPropertySymbol,

                   
                    AdminUnitLevelName = AdminUnitLevelName,
                    DesignationName = DesignationName,
                    AppraiserEmployeeName = this.AppraiserEmployeeName,
                    AppraiseeCollectionName = AppraiseeCollectionName,
					AppraiseeName = AppraiseeEmployeeNumber != null ?
									AppraiseeEmployeeNumber + " | " + AppraiseeEmployeeName : null,
				};
            }

         

        }



        /// <summary>
        /// Answers the query synchronously over read-only repositories and returns a completed
        /// Task.
        /// </summary>
        public sealed class Handler : IRequestHandler<QueryEnvelope<Query , Result< List<Data>,Error>>, Result< List<Data>,Error>>
        {
            private readonly IReadOnlyRepository<Domain.AppraisalRules.AppraisalRule> _appraiserRuleReadRepo;
            /// <summary>
            /// Used only to show the appraiser property's symbol.
            /// </summary>
            private readonly IReadOnlyRepository<Property> _propertyReadRepo;

            private readonly IReadOnlyRepository<AdminUnitLevel> _adminUnitLevelReadRepo;


            private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
            private readonly IReadOnlyRepository<EmployeeCollection> _employeeCollectionReadRepo;

            private readonly IReadOnlyRepository<Domain.AppraisalRules.Designation> _designationReadRepo;
            private readonly IReadOnlyRepository<Domain.AdminUnits.AdminUnit> _adminUnitReadRepo;


            private readonly IReadOnlyRepository<Domain.Positions.Position> _positionReadRepo;

            private readonly IReadOnlyRepository<Domain.Grades.Grade> _gradeReadRepo;

            private readonly IReadOnlyRepository<Domain.Positions.PositionState> _positionStateReadRepo;

            private readonly IReadOnlyRepository<Domain.Positions.PositionCollection> _positionCollectionReadRepo;

            private readonly IReadOnlyRepository<Domain.Grades.GradeCollection> _gradeCollectionReadRepo;

            /// <summary>
            /// Source of the cluster-level UseAlternateNames switch.
            /// </summary>
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IReadOnlyRepository<Domain.AppraisalRules.AppraisalRule> appraiserRuleReadRepo
                , IReadOnlyRepository<Domain.AdminUnits.AdminUnit> adminUnitReadRepo
                , IReadOnlyRepository<AdminUnitLevel> adminUnitLevelReadRepo
                , IReadOnlyRepository<Employee> employeeReadRepo
                , IReadOnlyRepository<EmployeeCollection> employeeCollectionReadRepo
                , IReadOnlyRepository<Domain.AppraisalRules.Designation> designationReadRepo
                , IReadOnlyRepository<Property> propertyReadRepo
                , IReadOnlyRepository<Domain.Positions.Position> positionReadRepo
                , IReadOnlyRepository<Domain.Grades.Grade> gradeReadRepo
                , IReadOnlyRepository<Domain.Positions.PositionState> positionStateReadRepo
                 , IReadOnlyRepository<Domain.Positions.PositionCollection> positionCollectionReadRepo

                , IReadOnlyRepository<Domain.Grades.GradeCollection> gradeCollectionReadRepo,
                GetClusterPreferences getClusterPreferences
                )
            {
                _appraiserRuleReadRepo = appraiserRuleReadRepo;
                _adminUnitReadRepo = adminUnitReadRepo;
                _designationReadRepo = designationReadRepo;
                _adminUnitLevelReadRepo = adminUnitLevelReadRepo;
                _positionReadRepo = positionReadRepo;
                _gradeReadRepo = gradeReadRepo;
                _positionStateReadRepo = positionStateReadRepo;
                _getClusterPreferences = getClusterPreferences;
                _positionCollectionReadRepo = positionCollectionReadRepo;
                _gradeCollectionReadRepo = gradeCollectionReadRepo;
                _propertyReadRepo = propertyReadRepo;
              _employeeReadRepo = employeeReadRepo; 
              _employeeCollectionReadRepo = employeeCollectionReadRepo;
            }

            /// <summary>
            /// Rules in number order, each scope key turned into its display name; the search is
            /// matched in memory against SearchableText.
            /// </summary>
            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;
                // Read first because Pick depends on it; a failure returns before any table is
                // loaded.
                var clusterPreferences = _getClusterPreferences.GetData();
                if (clusterPreferences.IsFailure)
                    return Task.FromResult(Result.Failure<List<Data>, Error>(clusterPreferences.Error));
                // Alternate names are used only when both the query flag and the cluster
                // preference are on.
                var useAlt = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;
                // Falls back for each value separately: a blank alternate keeps the primary name.
                string Pick(string name, string alt) => useAlt && !string.IsNullOrWhiteSpace(alt) ? alt : name;

                // Property-scoped tables are filtered here once, so the per-rule lookups below
                // only need to match the id, not the property.
                var adminUnits = _adminUnitReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId).ToList();
                var positions = _positionReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId).ToList();
                var positionCollections = _positionCollectionReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId).ToList();
                var grades = _gradeReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId).ToList();
                var gradeCollections = _gradeCollectionReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId).ToList();
                var employeeCollections = _employeeCollectionReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId).ToList();
                var levels = _adminUnitLevelReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId).ToList();
                // These four tables are loaded whole: position states and designations are matched
                // on ID alone, the property list supplies appraiser symbols, and employees are
                // needed from whichever property an appraiser belongs to.
                var positionStates = _positionStateReadRepo.GetAll().ToList();
                var designations = _designationReadRepo.GetAll().ToList();
                var properties = _propertyReadRepo.GetAll().ToList();
                var employees = _employeeReadRepo.GetAll().ToList();
                // Searches the preloaded employee list by property and number. The alternate name
                // is the two parts joined by a space, so when both parts are missing it is blank
                // and Pick keeps the primary name.
                string EmployeeName(Id propertyId, string number) => employees.Where(e => e.PropertyId == propertyId && e.EmployeeNumber == number)
                    .Select(e => Pick(e.EmployeeName1 + " " + e.EmployeeName4, e.EmployeeName1Alternate + " " + e.EmployeeName4Alternate)).FirstOrDefault();

                // Rules are ordered in the query and loaded with ToList before the Select, so the
                // projection, Pick and the in-memory lookups all run over loaded objects, and
                // FirstOrDefault gives null where no row matches. Employee names are looked up
                // only when a number is set: the appraiser's under AppraiserPropertyId and the
                // appraisee's under the rule's property. The search filter runs after the
                // projection because SearchableText needs the resolved names, which may be
                // alternates.
                var data = _appraiserRuleReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId).OrderBy(x => x.RuleNumber).ToList()
                    .Select(rule => new Data
                    {
                        PropertyId = rule.PropertyId,
                        RuleId = rule.RuleId,
                        RuleNumber = rule.RuleNumber,
                        AdminUnitName = adminUnits.Where(x => x.AdminUnitId == rule.AdminUnitId).Select(x => Pick(x.AdminUnitName, x.AdminUnitNameAlternate)).FirstOrDefault(),
                        PositionName = positions.Where(x => x.PositionId == rule.PositionId).Select(x => Pick(x.PositionName, x.PositionNameAlternate)).FirstOrDefault(),
                        PositionCollectionName = positionCollections.Where(x => x.CollectionId == rule.PositionCollectionId).Select(x => Pick(x.CollectionName, x.CollectionNameAlternate)).FirstOrDefault(),
                        PositionStateName = positionStates.Where(x => x.ID == rule.PositionStateId).Select(x => Pick(x.Name, x.NameAlternate)).FirstOrDefault(),
                        GradeName = grades.Where(x => x.GradeId == rule.GradeId).Select(x => Pick(x.GradeName, x.GradeNameAlternate)).FirstOrDefault(),
                        GradeCollectionName = gradeCollections.Where(x => x.CollectionId == rule.GradeCollectionId).Select(x => Pick(x.CollectionName, x.CollectionNameAlternate)).FirstOrDefault(),
                        AppraiseeEmployeeNumber = rule.AppraiseeEmployeeNumber,
                        AppraiseeEmployeeName = rule.AppraiseeEmployeeNumber == null ? null : EmployeeName(rule.PropertyId, rule.AppraiseeEmployeeNumber),
                        AppraiseeCollectionName = employeeCollections.Where(x => x.CollectionId == rule.EmployeeCollectionId).Select(x => Pick(x.CollectionName, x.CollectionNameAlternate)).FirstOrDefault(),
                        AppraiserPropertyId = rule.AppraiserPropertyId,
                        AppraiserPropertySymbol = properties.Where(x => x.PropertyId == rule.AppraiserPropertyId).Select(x => x.PropertySymbol).FirstOrDefault(),
                        AppraiserEmployeeNumber = rule.AppraiserEmployeeNumber,
                        AppraiserEmployeeName = rule.AppraiserEmployeeNumber == null ? null : EmployeeName(rule.AppraiserPropertyId, rule.AppraiserEmployeeNumber),
                        AdminUnitLevelName = levels.Where(x => x.LevelNumber == rule.AdminUnitLevelNumber).Select(x => Pick(x.LevelName, x.LevelNameAlternate)).FirstOrDefault(),
                        DesignationName = designations.Where(x => x.ID == rule.DesignationId).Select(x => Pick(x.Name, x.NameAlternate)).FirstOrDefault(),
                    })
                    .Where(d => string.IsNullOrWhiteSpace(query.Search) || d.SearchableText().Contains(query.Search, StringComparison.OrdinalIgnoreCase))
                    .ToList();

                // An empty list is still a success; only a preferences error fails.
                return Task.FromResult(Result.Success<List<Data>, Error>(data));
            }
        }
    }
}
