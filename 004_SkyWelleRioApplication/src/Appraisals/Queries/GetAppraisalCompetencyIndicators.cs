using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Appraisals.ViewResult.Contracts;
using Sky.WelleRio.Application.Appraisals.ViewResult.Queries.Common;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Resources.Errors;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Extensions;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.Paging;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.ComponentModel.DataAnnotations;
using static Sky.WelleRio.Application.Appraisals.Contracts.GetOtherAppraisalMethodDetailsDTO;

namespace Sky.WelleRio.Application.Appraisals.Queries;
/// <summary>
/// Read-side query for one competency within an appraisal section: the section title, the
/// competency's proficiency level and its indicators. Only the query, its result shape and the
/// handler's dependencies are defined in this file.
/// </summary>
public static class GetAppraisalCompetencyIndicators
{
    /// <summary>
    /// Built only through Create; the private constructor keeps callers on the factory.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, NetCore.Exception.Error>>
    {
        private Query(Id propertyId, Id appraisalId, int sectionNumber, Id competencyId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            AppraisalId = appraisalId;
            SectionNumber = sectionNumber;
            CompetencyId = competencyId;
            DisplayAlternateNames = displayAlternateNames;
        }
        public Id PropertyId { get; set; }
        public Id AppraisalId { get; set; }
        public int SectionNumber { get; set; }
        public Id CompetencyId { get; set; }
        /// <summary>
        /// Alternate names are meant to be shown only when this flag is set and the cluster
        /// preferences also allow them, as the methods query does.
        /// </summary>
        public bool DisplayAlternateNames { get; set; }
        public static Query Create(Id propertyId, Id appraisalId, int sectionNumber, Id competencyId, bool displayAlternateNames)
        {
            return new Query(propertyId, appraisalId, sectionNumber, competencyId, displayAlternateNames);
        }


    }
    /// <summary>
    /// Flat result that is copied field by field into the contract returned to callers.
    /// </summary>
    public sealed class Data
    {
        public string SectionTitle { get; set; }
        public string CompetencyName { get; set; }
        public int LevelId { get; set; }
        public string LevelName { get; set; }
        public string LevelColor { get; set; }
        public List<IndicatorDTO> Indicators { get; set; }
        /// <summary>
        /// The indicator list is handed over by reference, so changes to the returned DTO's
        /// Indicators also change this Data.
        /// </summary>
        public CompetencyDTO ToCompetencyDTO()
        {
            return new CompetencyDTO
            {
                LevelColor = LevelColor,
                CompetencyName = CompetencyName,
                LevelId = LevelId,
                LevelName = LevelName,
                SectionTitle = SectionTitle,
                Indicators = Indicators,
            };
        }
    }
    /// <summary>
    /// Takes repositories for sections, appraisals, indicator answers, competencies, proficiency
    /// levels and indicators, plus the cluster preference lookup.
    /// </summary>
    public sealed class Handler :
        IRequestHandler<QueryEnvelope<Query, Result<Data, NetCore.Exception.Error>>, Result<Data, NetCore.Exception.Error>>
    {
        private readonly IReadOnlyRepository<Domain.Appraisals.AppraisalSection> _appraisalSectionReadRepo;
        private readonly IReadOnlyRepository<Domain.Appraisals.Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<Domain.Appraisals.AppraisalIndicatorAnswer> _appraisalIndicatorAnswerReadRepo;
        private readonly IReadOnlyRepository<Domain.Competencies.Competency> _competencyReadRepo;
        private readonly IReadOnlyRepository<Domain.ProficiencyLevels.ProficiencyLevel> _proficiencyLevelReadRepo;
        private readonly IReadOnlyRepository<Domain.Competencies.CompetencyIndicator> _indicatorReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        public Handler(
            IReadOnlyRepository<Domain.Appraisals.AppraisalSection> appraisalSectionReadRepo,
            IReadOnlyRepository<Domain.Appraisals.Appraisal> appraisalReadRepo,
            IReadOnlyRepository<Domain.Appraisals.AppraisalIndicatorAnswer> appraisalIndicatorAnswerReadRepo,
            IReadOnlyRepository<Domain.Competencies.Competency> competencyReadRepo,
            IReadOnlyRepository<Domain.ProficiencyLevels.ProficiencyLevel> proficiencyLevelReadRepo,
            IReadOnlyRepository<Domain.Competencies.CompetencyIndicator> indicatorReadRepo,
            GetClusterPreferences getClusterPreferences
            )
        {
            _appraisalSectionReadRepo = appraisalSectionReadRepo;
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalIndicatorAnswerReadRepo = appraisalIndicatorAnswerReadRepo;
            _competencyReadRepo = competencyReadRepo;
            _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
            _indicatorReadRepo = indicatorReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }
    }


}
