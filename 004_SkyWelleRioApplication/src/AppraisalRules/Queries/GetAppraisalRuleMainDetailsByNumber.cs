/*
 * Looks up one appraisal rule by its property and rule number and returns only display names for
 * its scope, without the keys. Handler reads the cluster preferences, finds the rule with that
 * number in the property, and then resolves each name field with its own query, attempting both
 * the item and the collection name of each scope. Data.ToAppraisalRuleMainDetailsDTO then joins
 * the appraisee number and name into one display value. A preferences failure is returned
 * unchanged, a number that no rule holds gives NotFound, and a name field with no matching row
 * stays null.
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
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq.Expressions;
using Data = Sky.WelleRio.Application.AppraisalRules.Queries.GetAppraisalRuleMainDetailsByNumber.Data;

namespace Sky.WelleRio.Application.AppraisalRules.Queries
{
    public static class GetAppraisalRuleMainDetailsByNumber
    {
        /// <summary>
        /// Immutable request built only through Create from outside; its values are fixed once
        /// created.
        /// </summary>
        public sealed class Query : IQuery<Result< Data,Error>>
        {
            private Query(Id propertyId,  
                int ruleNumber, 
                bool displayAlternateNames) {
                PropertyId = propertyId;
                RuleNumber = ruleNumber;
                DisplayAlternateNames = displayAlternateNames;
              }
            public Id PropertyId { get; private set; }
            public int RuleNumber { get; private set; }
            public bool DisplayAlternateNames { get; private set; }
            public static Query Create(Id propertyId, 
                int ruleNumber, 
                bool displayAlternateNames)
            {
                return new Query(propertyId, ruleNumber, displayAlternateNames);
            }
        }

        /// <summary>
        /// Each scope has separate item and collection name fields because the handler fills all of
        /// them instead of choosing one.
        /// </summary>
        public sealed class Data
        {   
            public Id PropertyId { get; set; } // Observe: Here 'id set' not 'Init'

            public Id RuleId { get; set; }
            public string? AdminUnitName { get; set; }
            public string? PositionName { get; set; }
            public string? PositionCollectionName { get; set; }
            public string? GradeName { get; set; }
            public string? GradeCollectionName { get; set; }
            public string? PositionStateName { get; set; }
            /// <summary>
            /// Kept beside the name because the DTO shows the number and the name together.
            /// </summary>
            public string? AppraiseeEmployeeNumber { get; set; }
            public string? AppraiseeEmployeeName { get; set; }
            public string? AppraiseeEmployeeCollectionName { get; set; }



            /// <summary>
            /// AppraiseeName is "number | name" only when a single appraisee number is set; for
            /// example, number "E100" with name "X Y" gives "E100 | X Y", and a missing name still
            /// gives "E100 | ". A collection-scoped rule gets null here and its name through
            /// AppraiseeCollectionName.
            /// </summary>
            public AppraisalRuleMainDetailsDTO ToAppraisalRuleMainDetailsDTO()
            {
                return new AppraisalRuleMainDetailsDTO
                {
                    PropertyId = PropertyId,
                    RuleId = RuleId,
                    AdminUnitName = AdminUnitName,
                    PositionName = PositionName,
                    GradeName = GradeName,
                    PositionStateName = PositionStateName,
                    PositionCollectionName = PositionCollectionName,
                    GradeCollectionName = GradeCollectionName,
                    AppraiseeName = AppraiseeEmployeeNumber != null ? 
                                    AppraiseeEmployeeNumber + " | " + AppraiseeEmployeeName : null,
                    AppraiseeCollectionName = AppraiseeEmployeeCollectionName
                };
            }


        }



        /// <summary>
        /// Answers the query synchronously over read-only repositories and wraps the result in a
        /// completed Task.
        /// </summary>
        public sealed class Handler : IRequestHandler<QueryEnvelope<Query , Result< Data,Error>>, Result< Data,Error>>
        {
            private readonly IReadOnlyRepository<Domain.AppraisalRules.AppraisalRule> _appraisalRuleReadRepo;

            private readonly IReadOnlyRepository<Domain.AdminUnits.AdminUnit> _adminUnitReadRepo;


            private readonly IReadOnlyRepository<Domain.Positions.Position> _positionReadRepo;

            private readonly IReadOnlyRepository<Domain.Grades.Grade> _gradeReadRepo;

            private readonly IReadOnlyRepository<AdminUnitLevel> _adminUnitLevelReadRepo;

            private readonly IReadOnlyRepository<Domain.AppraisalRules.Designation> _designationReadRepo;

            private readonly IReadOnlyRepository<Domain.Positions.PositionState> _positionStateReadRepo;

            private readonly IReadOnlyRepository<Domain.Positions.PositionCollection> _positionCollectionReadRepo;

            private readonly IReadOnlyRepository<Domain.Grades.GradeCollection> _gradeCollectionReadRepo;

            private readonly IReadOnlyRepository<Employee> _employeeReadRepo;

            private readonly IReadOnlyRepository<Domain.Positions.EmployeeCollection> _employeeCollectionReadRepo;

            /// <summary>
            /// Source of the cluster-level UseAlternateNames switch that Pick depends on.
            /// </summary>
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IReadOnlyRepository<Domain.AppraisalRules.AppraisalRule> appraisalRuleReadRepo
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

           GetClusterPreferences getClusterPreferences
                 )
            {
                _appraisalRuleReadRepo = appraisalRuleReadRepo;
                _designationReadRepo = designationReadRepo;
                _adminUnitLevelReadRepo = adminUnitLevelReadRepo;
                _adminUnitReadRepo = adminUnitReadRepo;
                _positionReadRepo = positionReadRepo;
                _gradeReadRepo = gradeReadRepo;
                _positionStateReadRepo = positionStateReadRepo;
                _positionCollectionReadRepo = positionCollectionReadRepo;
                _gradeCollectionReadRepo = gradeCollectionReadRepo;
                _getClusterPreferences = getClusterPreferences;
                _employeeReadRepo = employeeReadRepo;
                _employeeCollectionReadRepo = employeeCollectionReadRepo;
            }

            /// <summary>
            /// Names only of the rule holding the number; a number no rule holds gives NotFound.
            /// </summary>
            public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;
                // Read first because Pick depends on it; a failure returns before the rule lookup.
                var clusterPreferences = _getClusterPreferences.GetData();
                if (clusterPreferences.IsFailure)
                    return Task.FromResult(Result.Failure<Data, Error>(clusterPreferences.Error));
                // Alternate names are used only when both the caller's flag and the cluster
                // preference are on.
                var useAlt = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;
                // Falls back for each value separately: a blank alternate keeps the primary name
                // even when useAlt is true.
                string Pick(string name, string alt) => useAlt && !string.IsNullOrWhiteSpace(alt) ? alt : name;

                // Matches on property and rule number rather than on the rule id; TryFirst gives
                // an empty Maybe when no rule has that number.
                var appraisalRule = _appraisalRuleReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId && x.RuleNumber == query.RuleNumber).TryFirst();
                if (appraisalRule.HasNoValue)
                    return Task.FromResult(Result.Failure<Data, Error>(Error.NotFound("AppraisalRule", "AppraisalRule", $"{query.PropertyId} - {query.RuleNumber}")));
                var rule = appraisalRule.Value;

                // Each name comes from its own filtered query, loaded with ToList before Pick runs
                // in memory, and FirstOrDefault gives null when nothing matches. Position state is
                // matched on ID alone, with no property filter. The appraisee's name is looked up
                // in the rule's property; its alternate is the two parts joined by a space, so
                // when both parts are missing the result is blank and Pick keeps the primary name.
                var data = new Data
                {
                    PropertyId = rule.PropertyId,
                    RuleId = rule.RuleId,
                    AdminUnitName = _adminUnitReadRepo.GetAll().Where(x => x.PropertyId == rule.PropertyId && x.AdminUnitId == rule.AdminUnitId).ToList()
                        .Select(x => Pick(x.AdminUnitName, x.AdminUnitNameAlternate)).FirstOrDefault(),
                    PositionName = _positionReadRepo.GetAll().Where(x => x.PropertyId == rule.PropertyId && x.PositionId == rule.PositionId).ToList()
                        .Select(x => Pick(x.PositionName, x.PositionNameAlternate)).FirstOrDefault(),
                    PositionCollectionName = _positionCollectionReadRepo.GetAll().Where(x => x.PropertyId == rule.PropertyId && x.CollectionId == rule.PositionCollectionId).ToList()
                        .Select(x => Pick(x.CollectionName, x.CollectionNameAlternate)).FirstOrDefault(),
                    GradeName = _gradeReadRepo.GetAll().Where(x => x.PropertyId == rule.PropertyId && x.GradeId == rule.GradeId).ToList()
                        .Select(x => Pick(x.GradeName, x.GradeNameAlternate)).FirstOrDefault(),
                    GradeCollectionName = _gradeCollectionReadRepo.GetAll().Where(x => x.PropertyId == rule.PropertyId && x.CollectionId == rule.GradeCollectionId).ToList()
                        .Select(x => Pick(x.CollectionName, x.CollectionNameAlternate)).FirstOrDefault(),
                    PositionStateName = _positionStateReadRepo.GetAll().Where(x => x.ID == rule.PositionStateId).ToList().Select(x => Pick(x.Name, x.NameAlternate)).FirstOrDefault(),
                    AppraiseeEmployeeNumber = rule.AppraiseeEmployeeNumber,
                    AppraiseeEmployeeName = _employeeReadRepo.GetAll().Where(e => e.PropertyId == rule.PropertyId && e.EmployeeNumber == rule.AppraiseeEmployeeNumber).ToList()
                        .Select(e => Pick(e.EmployeeName1 + " " + e.EmployeeName4, e.EmployeeName1Alternate + " " + e.EmployeeName4Alternate)).FirstOrDefault(),
                    AppraiseeEmployeeCollectionName = _employeeCollectionReadRepo.GetAll().Where(x => x.PropertyId == rule.PropertyId && x.CollectionId == rule.EmployeeCollectionId).ToList()
                        .Select(x => Pick(x.CollectionName, x.CollectionNameAlternate)).FirstOrDefault(),
                };

                // Only a preferences error or an unknown rule number ends in failure; unresolved
                // names come back as nulls.
                return Task.FromResult(Result.Success<Data, Error>(data));
            }
        }
    }
}
