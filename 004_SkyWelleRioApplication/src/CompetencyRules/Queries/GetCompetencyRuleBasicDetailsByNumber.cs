/*
 * Answers a request for one competency rule, found by its number within a property, with the
 * display names of everything the rule is scoped to. A caller builds the Query through Create, and
 * the dispatcher hands it to Handler inside a QueryEnvelope. Handler returns either a Data or an
 * Error, and Data then maps itself to the outward DTO. Handler first reads the cluster
 * preferences, then the rule, then makes one separate name lookup for each scope key that is set,
 * each against its own read repository.
 */
using System.Linq.Expressions;
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.CompetencyRules.Contracts;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.CompetencyRules.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.CompetencyRules.Queries;

public static class GetCompetencyRuleBasicDetailsByNumber
{
    /// <summary>
    /// Values come only through Create: the constructor is private and the setters can be used only
    /// inside the class, so a built query does not change.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        #region Constructors

        private Query(Id propertyId, int ruleNumber, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            RuleNumber = ruleNumber;
            DisplayAlternateNames = displayAlternateNames;
        }

        #endregion

        #region Properties

        public Id PropertyId { get; private set; }
        public int RuleNumber { get; private set; }
        /// <summary>
        /// Asks for alternate names. It takes effect only when the cluster preference allows them
        /// too; see Handle.
        /// </summary>
        public bool DisplayAlternateNames { get; private set; }

        #endregion

        #region Methods

        public static Query Create(Id propertyId, int ruleNumber, bool displayAlternateNames)
        {
            return new Query(propertyId, ruleNumber, displayAlternateNames);
        }

        #endregion
    }

    /// <summary>
    /// Flat result. Each name is null when the rule has no key of that kind, or when no row matches
    /// the key.
    /// </summary>
    public sealed class Data
    {
        #region Properties
        public Id PropertyId { get; set; } = null!;
        public Id RuleId { get; set; } = null!;
        public int RuleNumber { get; set; }
        public string? AdminUnitName { get; set; }
        public string? PositionName { get; set; }
        public string? PositionCollectionName { get; set; }
        public string? GradeName { get; set; }
        public string? GradeCollectionName { get; set; }
        public string? PositionStateName { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the ids and names into the contract type that callers outside this query receive.
        /// </summary>
        public CompetencyRuleBasicDetailsDTO ToCompetencyRuleBasicDetailsDTO()
        {
            return new CompetencyRuleBasicDetailsDTO
            {
                PropertyId = PropertyId,
                RuleId = RuleId,
                AdminUnitName = AdminUnitName,
                PositionName = PositionName,
                GradeName = GradeName,
                PositionStateName = PositionStateName,
                PositionCollectionName = PositionCollectionName,
                GradeCollectionName = GradeCollectionName
            };
        }

        #endregion
    }

    /// <summary>
    /// Each repository supplies the names for one kind of scope key. All of them are read-only.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        #region Fields

        private readonly IReadOnlyRepository<CompetencyRule> _competencyRuleReadRepo;
        private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly IReadOnlyRepository<Grade> _gradeReadRepo;
        private readonly IReadOnlyRepository<PositionState> _positionStateReadRepo;
        private readonly IReadOnlyRepository<PositionCollection> _positionCollectionReadRepo;
        private readonly IReadOnlyRepository<GradeCollection> _gradeCollectionReadRepo;
        /// <summary>
        /// Source of the cluster-wide preferences, read at the start of every Handle call.
        /// </summary>
        private readonly GetClusterPreferences _getClusterPreferences;


        #endregion

        #region Constructors

        public Handler(IReadOnlyRepository<CompetencyRule> competencyRuleReadRepo, IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
            IReadOnlyRepository<Position> positionReadRepo, IReadOnlyRepository<Grade> gradeReadRepo,
            IReadOnlyRepository<PositionState> positionStateReadRepo, IReadOnlyRepository<PositionCollection> positionCollectionReadRepo, IReadOnlyRepository<GradeCollection> gradeCollectionReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _competencyRuleReadRepo = competencyRuleReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _positionReadRepo = positionReadRepo;
            _gradeReadRepo = gradeReadRepo;
            _positionStateReadRepo = positionStateReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _gradeCollectionReadRepo = gradeCollectionReadRepo;
            _positionCollectionReadRepo = positionCollectionReadRepo;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Looks the rule up by its number within the property and turns each key of its scope into
        /// the name shown (the alternate one when asked for, allowed and present).
        /// </summary>
        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            // A failed preferences read ends the request with that same error, before the rule is
            // looked up.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<Data, Error>>(clusterPreferences.Error);

            // Both flags must be true. A request that asks for alternate names in a cluster that
            // does not use them gets the primary names.
            var useAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // The specification narrows the rules to the property, and the Where narrows them to
            // the requested number. If several rules share the number, TryFirst takes the first
            // one; if none match, it yields no value.
            var rule = _competencyRuleReadRepo.Find(new CompetencyRuleByPropertySpecification(query.PropertyId))
                .Where(r => r.RuleNumber == query.RuleNumber).TryFirst();
            // Not found is reported with the rule number as its key, since the rule id is not
            // known here.
            if (rule.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound(nameof(CompetencyRule), nameof(CompetencyRule), query.RuleNumber));

            var r = rule.Value;
            // Each name below is fetched only when its key is set, as its own query; a null key
            // skips the query and leaves the name null. An alternate name wins only when it is
            // wanted and not blank: for a grade with alternate name "  " and name "G1", GradeName
            // is "G1". The position state is matched by its ID alone, without the property filter
            // that the other lookups use.
            var data = new Data
            {
                PropertyId = r.PropertyId,
                RuleId = r.RuleId,
                RuleNumber = r.RuleNumber,
                AdminUnitName = r.AdminUnitId == null ? null : _adminUnitReadRepo.GetAll()
                    .Where(a => a.PropertyId == r.PropertyId && a.AdminUnitId == r.AdminUnitId)
                    .Select(a => useAlternateNames && !string.IsNullOrWhiteSpace(a.AdminUnitNameAlternate) ? a.AdminUnitNameAlternate : a.AdminUnitName).FirstOrDefault(),
                PositionName = r.PositionId == null ? null : _positionReadRepo.GetAll()
                    .Where(p => p.PropertyId == r.PropertyId && p.PositionId == r.PositionId)
                    .Select(p => useAlternateNames && !string.IsNullOrWhiteSpace(p.PositionNameAlternate) ? p.PositionNameAlternate : p.PositionName).FirstOrDefault(),
                PositionCollectionName = r.PositionCollectionId == null ? null : _positionCollectionReadRepo.GetAll()
                    .Where(c => c.PropertyId == r.PropertyId && c.CollectionId == r.PositionCollectionId)
                    .Select(c => useAlternateNames && !string.IsNullOrWhiteSpace(c.CollectionNameAlternate) ? c.CollectionNameAlternate : c.CollectionName).FirstOrDefault(),
                GradeName = r.GradeId == null ? null : _gradeReadRepo.GetAll()
                    .Where(g => g.PropertyId == r.PropertyId && g.GradeId == r.GradeId)
                    .Select(g => useAlternateNames && !string.IsNullOrWhiteSpace(g.GradeNameAlternate) ? g.GradeNameAlternate : g.GradeName).FirstOrDefault(),
                GradeCollectionName = r.GradeCollectionId == null ? null : _gradeCollectionReadRepo.GetAll()
                    .Where(c => c.PropertyId == r.PropertyId && c.CollectionId == r.GradeCollectionId)
                    .Select(c => useAlternateNames && !string.IsNullOrWhiteSpace(c.CollectionNameAlternate) ? c.CollectionNameAlternate : c.CollectionName).FirstOrDefault(),
                PositionStateName = r.PositionStateId == null ? null : _positionStateReadRepo.GetAll()
                    .Where(s => s.ID == r.PositionStateId)
                    .Select(s => useAlternateNames && !string.IsNullOrWhiteSpace(s.NameAlternate) ? s.NameAlternate : s.Name).FirstOrDefault(),
            };

            // The result is built synchronously and handed back as an already completed task; the
            // cancellation token is not observed.
            return Task.FromResult<Result<Data, Error>>(data);
        }

        #endregion
    }
}
