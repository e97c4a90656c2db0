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
/// Looks up one competency rule by its property-scoped number and returns only the display names of
/// its scope, without competencies.
/// </summary>
public static class GetCompetencyRuleBasicDetailsByNumber
{
    /// <summary>
    /// A rule number is unique only within a property, so the property id is part of the lookup.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        #region Constructors

        /// <summary>
        /// Create is the only way to build the query, so every instance gets all three values up
        /// front.
        /// </summary>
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
    /// Names are nullable because any part of a rule's scope may be left unset.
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
        /// Copies the ids and display names into the transfer object.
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
    /// Needs the admin unit, position, grade, position state and collection repositories to turn
    /// the rule's references into names.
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
    }
}
