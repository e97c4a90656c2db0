/*
 * Loads one appraisal rule by property and rule id and turns every id it holds into a display
 * name, for showing or editing a single rule. Query carries the ids and the alternate-name flag.
 * Handler reads the cluster preferences first, then the rule, then runs one lookup per referenced
 * entity and fills a Data object, which ToAppraisalRuleDTO copies into the contract type.
 * Position, grade and appraisee scopes come back as CollectionItemKey values that say whether the
 * rule points at a single item or a collection. Failures come back as Result errors rather than
 * exceptions: a preferences error is passed through, and a missing rule gives NotFound.
 */
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.AppraisalRules.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Data = Sky.WelleRio.Application.AppraisalRules.Queries.GetAppraisalRuleById.Data;

namespace Sky.WelleRio.Application.AppraisalRules.Queries
{
    public static class GetAppraisalRuleById
    {
        /// <summary>
        /// Immutable request: the constructor and setters are private, so outside code builds it
        /// only through Create, and its values cannot change after it is dispatched.
        /// </summary>
        public sealed class Query : IQuery<Result<Data, Error>>
        {
            private Query(Id propertyId,
                Id ruleId, 
                bool displayAlternateNames)
            {
                PropertyId = propertyId; 
                RuleId = ruleId;
                DisplayAlternateNames = displayAlternateNames;
            }
            public Id PropertyId { get; private set; }
            public Id RuleId { get; private set; }
            public bool DisplayAlternateNames { get; private set; }
            /// <summary>
            /// DisplayAlternateNames only asks for alternate names; the handler still requires the
            /// cluster preference to allow them before any alternate is shown.
            /// </summary>
            public static Query Create(Id propertyId, Id ruleId,
                bool displayAlternateNames)
            {
                return new Query(propertyId , ruleId, displayAlternateNames);
            }
        }

        /// <summary>
        /// Flat result. The object initializer fills it first and the scope branches fill the rest,
        /// so every field is settable; scope fields stay null when the rule sets neither an item
        /// nor a collection.
        /// </summary>
        public sealed class Data
        {
            
            public Id PropertyId { get; set; } // Observe: Here 'id set' not 'Init'

            public int RuleNumber { get; set; }

            public Id? AdminUnitId { get; set; }
            public string? AdminUnitName { get; set; }
            /// <summary>
            /// Type says whether Key is a single position id or a position collection id; null
            /// means the handler found no position scope on the rule.
            /// </summary>
            public CollectionItemKey<int>? PositionKey { get; set; }
            public string? PositionName { get; set; }
            public CollectionItemKey<int>? GradeKey { get; set; }
            public string? GradeName { get; set; }
            /// <summary>
            /// The key is a string so it can hold an employee number for a single appraisee; a
            /// collection id is stored here as its string form.
            /// </summary>
            public CollectionItemKey<string>? AppraiseeEmployeeKey { get; set; }
            public string? AppraiseeEmployeeName { get; set; }
            public Id? PositionStateId { get; set; }
            public string? PositionStateName { get; set; }
            /// <summary>
            /// The appraiser may belong to another property, so the handler looks up the
            /// appraiser's name under this id rather than under the rule's PropertyId.
            /// </summary>
            public int? AppraiserPropertyId { get; set; }
            public string? AppraiserEmployeeNumber { get; set; }
            public string? AppraiserEmployeeName { get; set; }

            public string? AdminUnitLevelName { get; set; }
            public int? AdminUnitLevelNumber { get; set; }

            public string? DesignationName { get; set; }
            public Id? DesignationId { get; set; }

            /// <summary>
            /// Copies every field unchanged into the contract type; only the appraisee key and name
            /// are renamed, to AppraiseeKey and AppraiseeName.
            /// </summary>
            public AppraisalRuleDTO ToAppraisalRuleDTO()
            {
                return new AppraisalRuleDTO
                {
                    RuleNumber = RuleNumber,
                    AdminUnitId = AdminUnitId,
                    AdminUnitName = AdminUnitName,
                    GradeKey = GradeKey,
                    GradeName = GradeName,
                    PositionKey = PositionKey,
                    PositionName = PositionName,
                    PositionStateId = PositionStateId,
                    PositionStateName = PositionStateName,
                    PropertyId = PropertyId,                 
              
                    AdminUnitLevelName = AdminUnitLevelName,
                    AdminUnitLevelNumber = AdminUnitLevelNumber,
                    AppraiserEmployeeNumber = AppraiserEmployeeNumber,
                    AppraiserPropertyId = AppraiserPropertyId,
                    DesignationId = DesignationId,
                    DesignationName = DesignationName,
                    AppraiseeKey = AppraiseeEmployeeKey,
                    AppraiseeName = AppraiseeEmployeeName,
                    AppraiserEmployeeName = this.AppraiserEmployeeName,
                };
            }
        }



        /// <summary>
        /// Answers the query inside the dispatcher envelope using read-only repositories only; all
        /// work runs synchronously, so Handle returns an already completed Task.
        /// </summary>
        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
        {
            private readonly IReadOnlyRepository<Domain.AppraisalRules.AppraisalRule> _appraisalRuleReadRepo;

            private readonly IReadOnlyRepository<Domain.AdminUnits.AdminUnit> _adminUnitReadRepo;


            private readonly IReadOnlyRepository<Domain.Positions.Position> _positionReadRepo;

            private readonly IReadOnlyRepository<Domain.Grades.Grade> _gradeReadRepo;

            private readonly IReadOnlyRepository<AdminUnitLevel> _adminUnitLevelReadRepo;

            private readonly IReadOnlyRepository<Designation> _designationReadRepo;

            private readonly IReadOnlyRepository<Domain.Positions.PositionState> _positionStateReadRepo;

            private readonly IReadOnlyRepository<Domain.Positions.PositionCollection> _positionCollectionReadRepo;

            private readonly IReadOnlyRepository<Domain.Grades.GradeCollection> _gradeCollectionReadRepo;

            private readonly IReadOnlyRepository<Employee> _employeeReadRepo;

            private readonly IReadOnlyRepository<Domain.Positions.EmployeeCollection> _employeeCollectionReadRepo;

            /// <summary>
            /// Supplies the cluster-wide UseAlternateNames switch, which together with the query
            /// flag decides what Pick returns.
            /// </summary>
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IReadOnlyRepository<Domain.AppraisalRules.AppraisalRule> appraiserRuleReadRepo
                , IReadOnlyRepository<Domain.AdminUnits.AdminUnit> adminUnitReadRepo
                , IReadOnlyRepository<Domain.Positions.Position> positionReadRepo
                , IReadOnlyRepository<Domain.Grades.Grade> gradeReadRepo
                , IReadOnlyRepository<Domain.Positions.PositionState> positionStateReadRepo
                 , IReadOnlyRepository<Domain.Positions.PositionCollection> positionCollectionReadRepo

                , IReadOnlyRepository<Domain.Grades.GradeCollection> gradeCollectionReadRepo,

           IReadOnlyRepository<Domain.AdminUnits.AdminUnitLevel> adminUnitLevelReadRepo,
           IReadOnlyRepository<Domain.AppraisalRules.Designation> designationReadRepo,

           IReadOnlyRepository<Employee> employeeReadRepo,
           IReadOnlyRepository<Domain.Positions.EmployeeCollection> employeeCollectionReadRepo,

           GetClusterPreferences  getClusterPreferences
                 )
            {
                _appraisalRuleReadRepo = appraiserRuleReadRepo;
                _designationReadRepo = designationReadRepo;
                _adminUnitLevelReadRepo = adminUnitLevelReadRepo;
                _adminUnitReadRepo = adminUnitReadRepo; 
                _positionReadRepo = positionReadRepo;
                _gradeReadRepo = gradeReadRepo;
                _positionStateReadRepo =  positionStateReadRepo;
                _positionCollectionReadRepo = positionCollectionReadRepo;
                _gradeCollectionReadRepo = gradeCollectionReadRepo;
_getClusterPreferences = getClusterPreferences;
                _employeeReadRepo = employeeReadRepo;
                _employeeCollectionReadRepo = employeeCollectionReadRepo;
            }

            /// <summary>
            /// The rule's scope as keys (an item or a collection) with the display name of each;
            /// an unknown rule id gives NotFound.
            /// </summary>
            public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;
                // Preferences are read before anything else because useAlt and Pick depend on
                // them; if they fail, the query ends before the rule is looked up.
                var clusterPreferences = _getClusterPreferences.GetData();
                if (clusterPreferences.IsFailure)
                    return Task.FromResult(Result.Failure<Data, Error>(clusterPreferences.Error));
                // Alternate names are used only when both the caller and the cluster ask for them.
                var useAlt = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;
                // Falls back for each value separately: with useAlt true, a name "Finance" whose
                // alternate is " " still gives "Finance", while a non-blank alternate replaces the
                // name.
                string Pick(string name, string alt) => useAlt && !string.IsNullOrWhiteSpace(alt) ? alt : name;

                // Finds the rule by its primary key pair; TryFirst turns an empty result into a
                // Maybe with no value instead of throwing.
                var appraisalRule = _appraisalRuleReadRepo.Find(new Domain.AppraisalRules.Specifications.AppraisalRulePKSpecification(query.PropertyId, query.RuleId)).TryFirst();
                if (appraisalRule.HasNoValue)
                    return Task.FromResult(Result.Failure<Data, Error>(Error.NotFound("AppraisalRule", "AppraisalRule", $"{query.PropertyId} - {query.RuleId}")));
                var rule = appraisalRule.Value;

                // A null number returns null without touching the repository. The alternate name
                // is the two alternate parts joined by a space, so when both parts are null it is
                // " ", which is blank, and Pick keeps the primary name. If only one part exists,
                // for example "A" and null, the alternate is "A " and it is used.
                string EmployeeName(Id propertyId, string number) => number == null ? null : _employeeReadRepo.GetAll()
                    .Where(e => e.PropertyId == propertyId && e.EmployeeNumber == number).ToList()
                    .Select(e => Pick(e.EmployeeName1 + " " + e.EmployeeName4, e.EmployeeName1Alternate + " " + e.EmployeeName4Alternate)).FirstOrDefault();

                // Fields always present on the rule are copied here. Each name lookup filters,
                // calls ToList to load the rows, and only then applies Pick, so the local function
                // runs on loaded objects; FirstOrDefault leaves the name null when no row matches.
                // Position state and designation are matched on ID alone, without the property
                // filter used for the other lookups.
                var data = new Data
                {
                    PropertyId = rule.PropertyId,
                    RuleNumber = rule.RuleNumber,
                    AdminUnitId = rule.AdminUnitId,
                    AdminUnitName = _adminUnitReadRepo.GetAll().Where(x => x.PropertyId == rule.PropertyId && x.AdminUnitId == rule.AdminUnitId).ToList()
                        .Select(x => Pick(x.AdminUnitName, x.AdminUnitNameAlternate)).FirstOrDefault(),
                    PositionStateId = rule.PositionStateId,
                    PositionStateName = _positionStateReadRepo.GetAll().Where(x => x.ID == rule.PositionStateId).ToList().Select(x => Pick(x.Name, x.NameAlternate)).FirstOrDefault(),
                    AppraiserPropertyId = rule.AppraiserPropertyId,
                    AppraiserEmployeeNumber = rule.AppraiserEmployeeNumber,
                    AppraiserEmployeeName = EmployeeName(rule.AppraiserPropertyId, rule.AppraiserEmployeeNumber),
                    AdminUnitLevelNumber = rule.AdminUnitLevelNumber,
                    AdminUnitLevelName = _adminUnitLevelReadRepo.GetAll().Where(x => x.PropertyId == rule.PropertyId && x.LevelNumber == rule.AdminUnitLevelNumber).ToList()
                        .Select(x => Pick(x.LevelName, x.LevelNameAlternate)).FirstOrDefault(),
                    DesignationId = rule.DesignationId,
                    DesignationName = _designationReadRepo.GetAll().Where(x => x.ID == rule.DesignationId).ToList().Select(x => Pick(x.Name, x.NameAlternate)).FirstOrDefault(),
                };

                // Each key names either one item or a collection, as the rule holds one or the other.
                if (rule.PositionId != null)
                {
                    // An item id takes precedence: when PositionId is set, the collection id is
                    // not read, and when neither is set, PositionKey and PositionName stay null.
                    data.PositionKey = new CollectionItemKey<int> { Type = KeyType.Item, Key = rule.PositionId };
                    data.PositionName = _positionReadRepo.GetAll().Where(x => x.PropertyId == rule.PropertyId && x.PositionId == rule.PositionId).ToList()
                        .Select(x => Pick(x.PositionName, x.PositionNameAlternate)).FirstOrDefault();
                }
                else if (rule.PositionCollectionId != null)
                {
                    data.PositionKey = new CollectionItemKey<int> { Type = KeyType.Collection, Key = rule.PositionCollectionId };
                    // The collection name is looked up by CollectionId within the rule's property,
                    // with the same Pick fallback as a single position.
                    data.PositionName = _positionCollectionReadRepo.GetAll().Where(x => x.PropertyId == rule.PropertyId && x.CollectionId == rule.PositionCollectionId).ToList()
                        .Select(x => Pick(x.CollectionName, x.CollectionNameAlternate)).FirstOrDefault();
                }
                // Grades follow the same order as positions: GradeId first, then
                // GradeCollectionId, otherwise no grade scope.
                if (rule.GradeId != null)
                {
                    data.GradeKey = new CollectionItemKey<int> { Type = KeyType.Item, Key = rule.GradeId };
                    data.GradeName = _gradeReadRepo.GetAll().Where(x => x.PropertyId == rule.PropertyId && x.GradeId == rule.GradeId).ToList()
                        .Select(x => Pick(x.GradeName, x.GradeNameAlternate)).FirstOrDefault();
                }
                else if (rule.GradeCollectionId != null)
                {
                    data.GradeKey = new CollectionItemKey<int> { Type = KeyType.Collection, Key = rule.GradeCollectionId };
                    data.GradeName = _gradeCollectionReadRepo.GetAll().Where(x => x.PropertyId == rule.PropertyId && x.CollectionId == rule.GradeCollectionId).ToList()
                        .Select(x => Pick(x.CollectionName, x.CollectionNameAlternate)).FirstOrDefault();
                }
                // The appraisee scope uses the same item-before-collection order; a single
                // appraisee's name is looked up in the rule's own property, unlike the
                // appraiser's.
                if (rule.AppraiseeEmployeeNumber != null)
                {
                    data.AppraiseeEmployeeKey = new CollectionItemKey<string> { Type = KeyType.Item, Key = rule.AppraiseeEmployeeNumber };
                    data.AppraiseeEmployeeName = EmployeeName(rule.PropertyId, rule.AppraiseeEmployeeNumber);
                }
                else if (rule.EmployeeCollectionId != null)
                {
                    // The collection id is converted to text with ToString because this key type
                    // is shared with employee numbers, which are strings.
                    data.AppraiseeEmployeeKey = new CollectionItemKey<string> { Type = KeyType.Collection, Key = rule.EmployeeCollectionId.ToString() };
                    data.AppraiseeEmployeeName = _employeeCollectionReadRepo.GetAll().Where(x => x.PropertyId == rule.PropertyId && x.CollectionId == rule.EmployeeCollectionId).ToList()
                        .Select(x => Pick(x.CollectionName, x.CollectionNameAlternate)).FirstOrDefault();
                }

                // Names that cannot be resolved never fail the query; only a preferences error or
                // an unknown rule does.
                return Task.FromResult(Result.Success<Data, Error>(data));
            }
        }

    }
}
