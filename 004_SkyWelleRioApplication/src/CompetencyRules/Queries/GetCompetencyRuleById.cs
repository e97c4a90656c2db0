using System.Linq.Expressions;
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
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
/// Loads one competency rule by id, with the keys needed to edit it and its competency outcomes.
/// </summary>
public static class GetCompetencyRuleById
{
    /// <summary>
    /// Looks the rule up by its id within the given property. DisplayAlternateNames is carried to
    /// the handler with the other inputs.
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
    /// Holds both the ids or keys and the display names for the scope, so an editor can bind the
    /// selections and show their labels.
    /// </summary>
    public sealed class Data
    {
        #region Properties
        public Id PropertyId { get; set; } = null!;
        public int RuleNumber { get; set; }
        public Id AdminUnitId { get; set; } = null!;
        public string? AdminUnitName { get; set; }
        /// <summary>
        /// Positions and grades are addressed by a collection item key rather than a plain Id.
        /// </summary>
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
        /// Starts as an empty list, so a rule with no competencies converts to an empty list rather
        /// than null.
        /// </summary>
        public List<CompetencyRuleOutcomeDTO?> Competencies = new List<CompetencyRuleOutcomeDTO?>();
        #endregion

        #region Methods

        /// <summary>
        /// The converted object takes the same Competencies list instance, so changes to one show
        /// in the other.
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

    /// <summary>
    /// Needs the competency, proficiency level and competency-level repositories to build the
    /// competency outcomes.
    /// </summary>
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
    }
}
