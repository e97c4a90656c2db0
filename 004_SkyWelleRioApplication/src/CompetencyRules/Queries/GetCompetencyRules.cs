using System.Linq.Expressions;
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.AdminUnits.Specifications;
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
using Sky.WelleRio.Domain.PropertySettings;
using Sky.WelleRio.Domain.PropertySettings.Specifications;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Mapper.Common.Helpers;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Enums;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Security.Models;
using Sky.NetCore.Web.Helpers.InstantDatabase;
using Sky.NetCore.Web.Helpers.InstantDatabase.Extensions;

namespace Sky.WelleRio.Application.CompetencyRules.Queries;

/// <summary>
/// Lists the competency rules of one property, filtered by a search string, with each rule's
/// competencies attached.
/// </summary>
public static class GetCompetencyRules
{
    /// <summary>
    /// Returns every matching rule as a list rather than a single rule.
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
        /// <summary>
        /// Unlike the other properties, this one has a public setter, so it can be changed after
        /// Create.
        /// </summary>
        public Id PropertyId { get; set; }
        public bool DisplayAlternateNames { get; private set; }
        /// <summary>
        /// Matched against the text from Data.SearchableText.
        /// </summary>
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
    /// One row of the rule list: the display names of the rule's scope, its competencies, and
    /// whether they carry equal weight.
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
        /// Starts as an empty list, so SearchableText and the conversion never see a null list.
        /// </summary>
        public List<CompetencyRuleOutcomeListDTO?> Competencies = new List<CompetencyRuleOutcomeListDTO?>();
        #endregion

        #region Methods
        /// <summary>
        /// Passes the same Competencies list instance on to the transfer object instead of copying
        /// it.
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
        /// Builds the flat text that the search term is matched against. It covers the scope names,
        /// each competency's level and name, and the rule number.
        /// </summary>
        public string SearchableText()
        {
            // Level and competency name are joined with no space between them, and the pairs are
            // separated by single spaces. A level of "Basic" with the competency "Safety" gives
            // "BasicSafety".
            var competenciesString = string.Join(" ", Competencies.Select(x => x.ProficiencyLevelName + x.CompetencyName));
            // The separators are always added, so when every scope name is null the result is five
            // spaces, not an empty string.
            var rule = AdminUnitName + " " + GradeName + " " + PositionName + " " + PositionStateName + " " + PositionCollectionName + " " + GradeCollectionName;

            // A rule with no scope names applies to everyone. "Apply on all" is put in front so a
            // search for that phrase finds those rules. With no names, competencies "BasicSafety"
            // and rule 4, the result is "Apply on all BasicSafety 4".
            if (string.IsNullOrWhiteSpace(rule))
                return "Apply on all " + competenciesString + " " + RuleNumber;

            return rule + " " + competenciesString + " " + RuleNumber;
        }
    }

    /// <summary>
    /// Needs the competency, proficiency level and collection repositories, because the list and
    /// its search text include competency and collection names.
    /// </summary>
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
    }
}
