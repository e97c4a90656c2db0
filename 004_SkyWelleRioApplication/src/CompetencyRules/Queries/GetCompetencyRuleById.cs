/*
 * Returns one competency rule, found by property id and rule id, in the shape an editor needs. It
 * gives the ids of the rule's scope with their display names, and its outcomes with competency and
 * proficiency level names and colors. Handler reads the cluster preferences and loads the rule
 * together with its outcomes through one specification. It then resolves names: the admin unit and
 * position state directly, the position and grade through whichever key the rule holds, item or
 * collection. Competency and level names are read once per property and matched to each outcome in
 * memory, and Data maps itself to CompetencyRuleDTO.
 */
using System.Linq.Expressions;
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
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

public static class GetCompetencyRuleById
{
    /// <summary>
    /// Fixed once built by Create. The rule is addressed by both the property id and the rule id.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        #region Constructors

        private Query(Id propertyId, Id ruleId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            RuleId = ruleId;
            DisplayAlternateNames = displayAlternateNames;
        }

        #endregion

        #region Properties
        public Id PropertyId { get; private set; }
        public Id RuleId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        #endregion

        #region Methods

        public static Query Create(Id propertyId, Id ruleId, bool displayAlternateNames)
        {
            return new Query(propertyId, ruleId, displayAlternateNames);
        }

        #endregion
    }

    /// <summary>
    /// PositionKey and GradeKey tell whether the rule points at a single item or at a collection.
    /// Each stays null when the rule holds neither key.
    /// </summary>
    public sealed class Data
    {
        #region Properties
        public Id PropertyId { get; set; } = null!;
        public int RuleNumber { get; set; }
        public Id AdminUnitId { get; set; } = null!;
        public string? AdminUnitName { get; set; }
        public CollectionItemKey<int> PositionKey { get; set; } = null!;
        public string? PositionName { get; set; }
        public CollectionItemKey<int> GradeKey { get; set; } = null!;
        public string? GradeName { get; set; }
        public Id PositionStateId { get; set; } = null!;
        public string? PositionStateName { get; set; }
        public bool HasEqualWeightCompetencies { get; set; }

        #endregion

        #region Fields
        /// <summary>
        /// A public field, not a property. Handle replaces this initial empty list with the ordered
        /// outcomes.
        /// </summary>
        public List<CompetencyRuleOutcomeDTO?> Competencies = new List<CompetencyRuleOutcomeDTO?>();
        #endregion

        #region Methods

        /// <summary>
        /// The DTO receives the same Competencies list reference, not a copy, so a change made
        /// through either one shows in both.
        /// </summary>
        public CompetencyRuleDTO ToCompetencyRuleDTO()
        {
            return new CompetencyRuleDTO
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
                HasEqualWeightCompetencies = HasEqualWeightCompetencies,
                Competencies = Competencies,
            };
        }

        #endregion
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        #region Fields

        private readonly IReadOnlyRepository<CompetencyRule> _competencyRuleReadRepo;
        private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly IReadOnlyRepository<Grade> _gradeReadRepo;
        private readonly IReadOnlyRepository<PositionState> _positionStateReadRepo;
        private readonly IReadOnlyRepository<Competency> _competencyReadRepo;
        private readonly IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelReadRepo;
        private readonly IReadOnlyRepository<CompetencyProficiencyLevel> _competencyproficiencyLevelReadRepo;
        private readonly IReadOnlyRepository<PositionCollection> _positionCollectionReadRepo;
        private readonly IReadOnlyRepository<GradeCollection> _gradeCollectionReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        #endregion

        #region Constructors

        public Handler(IReadOnlyRepository<CompetencyRule> competencyRuleReadRepo, IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
            IReadOnlyRepository<Position> positionReadRepo,
            IReadOnlyRepository<Grade> gradeReadRepo, IReadOnlyRepository<PositionState> positionStateReadRepo,
            IReadOnlyRepository<Competency> competencyReadRepo, IReadOnlyRepository<ProficiencyLevel> proficiencyLevelReadRepo, IReadOnlyRepository<CompetencyProficiencyLevel> competencyproficiencyLevelReadRepo, IReadOnlyRepository<PositionCollection> positionCollectionReadRepo, IReadOnlyRepository<GradeCollection> gradeCollectionReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _competencyRuleReadRepo = competencyRuleReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _positionReadRepo = positionReadRepo;
            _gradeReadRepo = gradeReadRepo;
            _positionStateReadRepo = positionStateReadRepo;
            _competencyReadRepo = competencyReadRepo;
            _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
            _competencyproficiencyLevelReadRepo = competencyproficiencyLevelReadRepo;
            _positionCollectionReadRepo = positionCollectionReadRepo;
            _gradeCollectionReadRepo = gradeCollectionReadRepo;
            _getClusterPreferences = getClusterPreferences;

        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the rule with its outcomes; a position or grade is given back as the key it was
        /// stored under (item or collection) with its name, and each outcome with its competency
        /// and level names.
        /// </summary>
        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            // Preferences are read first. A failure is returned as it is, and nothing else is
            // queried.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<Data, Error>>(clusterPreferences.Error);

            // Alternate names are used only when the request asks for them and the cluster allows
            // them.
            var useAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // The outcomes read further down come from r.CompetencyRuleOutcomes on this rule,
            // which is why the specification used here is the one with outcomes.
            var rule = _competencyRuleReadRepo.Find(new CompetencyRulePKSpecificationWithOutcomes(query.PropertyId, query.RuleId)).TryFirst();
            if (rule.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound(nameof(CompetencyRule), nameof(CompetencyRule), $"{query.PropertyId} - {query.RuleId}"));

            var r = rule.Value;
            // The admin unit and position state ids are copied as stored, null included. Their
            // names are looked up only for a non-null id, and the position state is matched by ID
            // alone, without a property filter. An alternate name replaces the primary one only
            // when it is wanted and not blank.
            var data = new Data
            {
                PropertyId = r.PropertyId,
                RuleNumber = r.RuleNumber,
                AdminUnitId = r.AdminUnitId,
                AdminUnitName = r.AdminUnitId == null ? null : _adminUnitReadRepo.GetAll()
                    .Where(a => a.PropertyId == r.PropertyId && a.AdminUnitId == r.AdminUnitId)
                    .Select(a => useAlternateNames && !string.IsNullOrWhiteSpace(a.AdminUnitNameAlternate) ? a.AdminUnitNameAlternate : a.AdminUnitName).FirstOrDefault(),
                PositionStateId = r.PositionStateId,
                PositionStateName = r.PositionStateId == null ? null : _positionStateReadRepo.GetAll()
                    .Where(s => s.ID == r.PositionStateId)
                    .Select(s => useAlternateNames && !string.IsNullOrWhiteSpace(s.NameAlternate) ? s.NameAlternate : s.Name).FirstOrDefault(),
                HasEqualWeightCompetencies = r.HasEqualWeightCompetencies,
            };

            // A position id takes precedence: when a rule holds both a position id and a position
            // collection id, only the item is returned. When the rule holds neither, PositionKey
            // and PositionName stay null.
            if (r.PositionId != null)
            {
                data.PositionKey = new CollectionItemKey<int> { Type = KeyType.Item, Key = r.PositionId };
                data.PositionName = _positionReadRepo.GetAll().Where(p => p.PropertyId == r.PropertyId && p.PositionId == r.PositionId)
                    .Select(p => useAlternateNames && !string.IsNullOrWhiteSpace(p.PositionNameAlternate) ? p.PositionNameAlternate : p.PositionName).FirstOrDefault();
            }
            else if (r.PositionCollectionId != null)
            {
                // Tagging the key as Collection lets the caller tell which table Key refers to,
                // because item and collection ids are both plain ints.
                data.PositionKey = new CollectionItemKey<int> { Type = KeyType.Collection, Key = r.PositionCollectionId };
                data.PositionName = _positionCollectionReadRepo.GetAll().Where(c => c.PropertyId == r.PropertyId && c.CollectionId == r.PositionCollectionId)
                    .Select(c => useAlternateNames && !string.IsNullOrWhiteSpace(c.CollectionNameAlternate) ? c.CollectionNameAlternate : c.CollectionName).FirstOrDefault();
            }

            // Grades follow the same rule. The grade id wins over the grade collection id, and
            // with neither, GradeKey and GradeName stay null.
            if (r.GradeId != null)
            {
                data.GradeKey = new CollectionItemKey<int> { Type = KeyType.Item, Key = r.GradeId };
                data.GradeName = _gradeReadRepo.GetAll().Where(g => g.PropertyId == r.PropertyId && g.GradeId == r.GradeId)
                    .Select(g => useAlternateNames && !string.IsNullOrWhiteSpace(g.GradeNameAlternate) ? g.GradeNameAlternate : g.GradeName).FirstOrDefault();
            }
            else if (r.GradeCollectionId != null)
            {
                data.GradeKey = new CollectionItemKey<int> { Type = KeyType.Collection, Key = r.GradeCollectionId };
                data.GradeName = _gradeCollectionReadRepo.GetAll().Where(c => c.PropertyId == r.PropertyId && c.CollectionId == r.GradeCollectionId)
                    .Select(c => useAlternateNames && !string.IsNullOrWhiteSpace(c.CollectionNameAlternate) ? c.CollectionNameAlternate : c.CollectionName).FirstOrDefault();
            }

            // All competencies of the property are read once, with the chosen name, instead of one
            // query per outcome. A rule with many outcomes therefore costs two extra queries here
            // rather than two per outcome.
            var competencies = _competencyReadRepo.GetAll().Where(c => c.PropertyId == r.PropertyId)
                .Select(c => new { c.CompetencyId, Name = useAlternateNames && !string.IsNullOrWhiteSpace(c.CompetencyNameAlternate) ? c.CompetencyNameAlternate : c.CompetencyName })
                .ToList();
            // Levels keep their Color, so each outcome can carry the level's hex code.
            var levels = _proficiencyLevelReadRepo.GetAll().Where(l => l.PropertyId == r.PropertyId)
                .Select(l => new { l.LevelId, Name = useAlternateNames && !string.IsNullOrWhiteSpace(l.LevelNameAlternate) ? l.LevelNameAlternate : l.LevelName, l.Color })
                .ToList();

            // Outcomes are ordered by their id as an int, so ids 7, 3 and 5 come out as 3, 5, 7.
            // Each outcome is matched to the two lists by linear search. An unknown competency or
            // level gives a null name, and a missing level, or a level without a color, gives a
            // null color.
            data.Competencies = r.CompetencyRuleOutcomes.OrderBy(o => (int)o.RuleOutcomeId).Select(o =>
            {
                var level = levels.FirstOrDefault(l => l.LevelId == o.ProficiencyLevelId);
                return new CompetencyRuleOutcomeDTO
                {
                    RuleOutcomeId = o.RuleOutcomeId,
                    CompetencyId = o.CompetencyId,
                    CompetencyName = competencies.FirstOrDefault(c => c.CompetencyId == o.CompetencyId)?.Name,
                    ProficiencyLevelId = o.ProficiencyLevelId,
                    ProficiencyLevelName = level?.Name,
                    ProficiencyLevelColor = level?.Color?.HexCode,
                    Weight = o.Weight,
                    MustPass = o.MustPass,
                    MustPassPreviousLevel = o.MustPassPreviousLevel,
                };
            }).ToList();

            // Returned as a completed task. The work above is synchronous, and the cancellation
            // token is not observed.
            return Task.FromResult<Result<Data, Error>>(data);
        }

        #endregion
    }
}
