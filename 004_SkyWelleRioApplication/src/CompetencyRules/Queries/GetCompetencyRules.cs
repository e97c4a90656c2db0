/*
 * Lists every competency rule of a property with the display names of its scope and outcomes,
 * optionally narrowed by a free-text search. Handler reads the cluster preferences, then loads the
 * names of each kind into dictionaries keyed by int id. It then loads the rules with their
 * outcomes, orders them by rule number and builds one Data per rule from dictionary lookups. The
 * search runs last, in memory, over the text each Data builds from its own names, so it matches
 * the same names the caller sees. Data maps itself to CompetencyRuleListDTO.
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

public static class GetCompetencyRules
{
    /// <summary>
    /// Search may be null or empty to list all rules. PropertyId has a public setter, unlike the
    /// other members.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        #region Constructors

        private Query(Id propertyId, bool displayAlternateNames, string search)
        {
            PropertyId = propertyId;
            DisplayAlternateNames = displayAlternateNames;
            Search = search;
        }

        #endregion

        #region Properties
        public Id PropertyId { get; set; }
        public bool DisplayAlternateNames { get; private set; }
        public string Search { get; private set; }

        #endregion

        #region Methods

        public static Query Create(Id propertyId, bool displayAlternateNames, string search)
        {
            return new Query(propertyId, displayAlternateNames, search);
        }

        #endregion
    }

    /// <summary>
    /// Unlike the by-id result, item and collection names sit in separate fields here, and any of
    /// them may be null.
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
        public bool HasEqualWeightCompetencies { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// A public field that Handle fills with the outcomes in outcome id order.
        /// </summary>
        public List<CompetencyRuleOutcomeListDTO?> Competencies = new List<CompetencyRuleOutcomeListDTO?>();
        #endregion

        #region Methods
        /// <summary>
        /// Passes the same Competencies list reference on to the DTO.
        /// </summary>
        public CompetencyRuleListDTO ToCompetencyRuleListDTO()
        {
            return new CompetencyRuleListDTO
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

                HasEqualWeightCompetencies = HasEqualWeightCompetencies,
                Competencies = Competencies,

            };
        }

        #endregion

        /// <summary>
        /// Builds the text the search is matched against: the scope names, then each outcome, then
        /// the rule number.
        /// </summary>
        public string SearchableText()
        {
            // Level name and competency name are joined with no space between them, so "Basic" and
            // "Safety" give "BasicSafety". Outcomes are separated by single spaces, and a null
            // name adds nothing.
            var competenciesString = string.Join(" ", Competencies.Select(x => x.ProficiencyLevelName + x.CompetencyName));
            // Null names concatenate as empty text, so a rule with no scope leaves only the five
            // separating spaces here.
            var rule = AdminUnitName + " " + GradeName + " " + PositionName + " " + PositionStateName + " " + PositionCollectionName + " " + GradeCollectionName;

            // A rule whose scope names are all null or blank is labelled "Apply on all", so
            // searching that phrase finds such rules. Rule 7 with a single outcome gives "Apply on
            // all BasicSafety 7".
            if (string.IsNullOrWhiteSpace(rule))
                return "Apply on all " + competenciesString + " " + RuleNumber;

            // For a rule scoped only to admin unit "North", rule holds "North" and five spaces.
            // The result then continues with a space, the outcomes, a space and the number.
            return rule + " " + competenciesString + " " + RuleNumber;
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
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
            IReadOnlyRepository<Position> positionReadRepo, IReadOnlyRepository<Grade> gradeReadRepo,
            IReadOnlyRepository<PositionState> positionStateReadRepo,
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
            _getClusterPreferences = getClusterPreferences;
            _positionCollectionReadRepo = positionCollectionReadRepo;
            _gradeCollectionReadRepo = gradeCollectionReadRepo;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the property's rules with their outcomes, by rule number, turning every key into
        /// the name shown; the search then runs in memory on Data.SearchableText.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);

            // Alternate names are used only when the request asks for them and the cluster allows
            // them.
            var useAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;
            var propertyId = query.PropertyId;

            // Names are read once per kind and looked up by id.
            var adminUnits = _adminUnitReadRepo.GetAll().Where(a => a.PropertyId == propertyId)
                .Select(a => new { Id = a.AdminUnitId, Name = useAlternateNames && !string.IsNullOrWhiteSpace(a.AdminUnitNameAlternate) ? a.AdminUnitNameAlternate : a.AdminUnitName }).ToList()
                .ToDictionary(x => (int)x.Id, x => x.Name);
            // ToDictionary throws on a repeated key, so the ids of each kind must be unique within
            // the property. The keys are the ids cast to int.
            var positions = _positionReadRepo.GetAll().Where(p => p.PropertyId == propertyId)
                .Select(p => new { Id = p.PositionId, Name = useAlternateNames && !string.IsNullOrWhiteSpace(p.PositionNameAlternate) ? p.PositionNameAlternate : p.PositionName }).ToList()
                .ToDictionary(x => (int)x.Id, x => x.Name);
            var positionCollections = _positionCollectionReadRepo.GetAll().Where(c => c.PropertyId == propertyId)
                .Select(c => new { Id = c.CollectionId, Name = useAlternateNames && !string.IsNullOrWhiteSpace(c.CollectionNameAlternate) ? c.CollectionNameAlternate : c.CollectionName }).ToList()
                .ToDictionary(x => (int)x.Id, x => x.Name);
            var grades = _gradeReadRepo.GetAll().Where(g => g.PropertyId == propertyId)
                .Select(g => new { Id = g.GradeId, Name = useAlternateNames && !string.IsNullOrWhiteSpace(g.GradeNameAlternate) ? g.GradeNameAlternate : g.GradeName }).ToList()
                .ToDictionary(x => (int)x.Id, x => x.Name);
            var gradeCollections = _gradeCollectionReadRepo.GetAll().Where(c => c.PropertyId == propertyId)
                .Select(c => new { Id = c.CollectionId, Name = useAlternateNames && !string.IsNullOrWhiteSpace(c.CollectionNameAlternate) ? c.CollectionNameAlternate : c.CollectionName }).ToList()
                .ToDictionary(x => (int)x.Id, x => x.Name);
            // Position states are read in full, without a property filter, matching the by-ID
            // lookups in the other rule queries.
            var positionStates = _positionStateReadRepo.GetAll()
                .Select(s => new { Id = s.ID, Name = useAlternateNames && !string.IsNullOrWhiteSpace(s.NameAlternate) ? s.NameAlternate : s.Name }).ToList()
                .ToDictionary(x => (int)x.Id, x => x.Name);
            var competencies = _competencyReadRepo.GetAll().Where(c => c.PropertyId == propertyId)
                .Select(c => new { Id = c.CompetencyId, Name = useAlternateNames && !string.IsNullOrWhiteSpace(c.CompetencyNameAlternate) ? c.CompetencyNameAlternate : c.CompetencyName }).ToList()
                .ToDictionary(x => (int)x.Id, x => x.Name);
            // The level dictionary keeps the whole record, name and Color, as its value, so both
            // can come from one lookup key.
            var levels = _proficiencyLevelReadRepo.GetAll().Where(l => l.PropertyId == propertyId)
                .Select(l => new { Id = l.LevelId, Name = useAlternateNames && !string.IsNullOrWhiteSpace(l.LevelNameAlternate) ? l.LevelNameAlternate : l.LevelName, l.Color }).ToList()
                .ToDictionary(x => (int)x.Id);

            // Returns null for a null id or for an id missing from the dictionary, so a dangling
            // reference shows as no name rather than failing.
            string NameOf(Dictionary<int, string> names, Id? id) => id != null && names.TryGetValue(id, out var name) ? name : null;

            // ToList runs the rule query first, and the ordering by rule number then happens in
            // memory. OrderBy keeps the loaded order among rules that share a number. Each rule
            // becomes one Data built from the dictionaries, with its outcomes ordered by id as an
            // int. The level is looked up twice per outcome, once for its name and once for its
            // color.
            var data = _competencyRuleReadRepo.Find(new CompetencyRuleByPropertySpecificationWithOutcomes(propertyId)).ToList()
                .OrderBy(r => r.RuleNumber)
                .Select(r => new Data
                {
                    PropertyId = r.PropertyId,
                    RuleId = r.RuleId,
                    RuleNumber = r.RuleNumber,
                    AdminUnitName = NameOf(adminUnits, r.AdminUnitId),
                    PositionName = NameOf(positions, r.PositionId),
                    PositionCollectionName = NameOf(positionCollections, r.PositionCollectionId),
                    GradeName = NameOf(grades, r.GradeId),
                    GradeCollectionName = NameOf(gradeCollections, r.GradeCollectionId),
                    PositionStateName = NameOf(positionStates, r.PositionStateId),
                    HasEqualWeightCompetencies = r.HasEqualWeightCompetencies,
                    Competencies = r.CompetencyRuleOutcomes.OrderBy(o => (int)o.RuleOutcomeId).Select(o => new CompetencyRuleOutcomeListDTO
                    {
                        CompetencyName = NameOf(competencies, o.CompetencyId),
                        ProficiencyLevelName = levels.TryGetValue(o.ProficiencyLevelId, out var level) ? level.Name : null,
                        ProficiencyLevelColor = levels.TryGetValue(o.ProficiencyLevelId, out var colored) ? colored.Color?.HexCode : null,
                        Weight = o.Weight,
                        MustPass = o.MustPass,
                        MustPassPreviousLevel = o.MustPassPreviousLevel,
                    }).ToList(),
                }).ToList();

            // A null or empty search returns every rule; the match ignores case.
            if (!string.IsNullOrEmpty(query.Search))
                data = data.Where(d => d.SearchableText().Contains(query.Search, StringComparison.OrdinalIgnoreCase)).ToList();

            // The list comes back, filtered or not, as a completed task. A search made only of
            // spaces is not skipped above and matches every rule, since each searchable text
            // contains spaces.
            return Task.FromResult<Result<List<Data>, Error>>(data);
        }

        #endregion
    }
}
