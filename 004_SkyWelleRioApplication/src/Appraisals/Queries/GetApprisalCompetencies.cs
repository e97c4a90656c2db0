using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.Extensions.Localization;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Competencies;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static partial class GetApprisalCompetencies
{
    /// <summary>
    /// Request for the competencies of one section of one appraisal at one property, with a
    /// completion flag for each. Unlike the other queries, its properties have public setters, so a
    /// query can be changed after Create.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(Id propertyId, Id appraisalId, int sectionNumber, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            AppraisalId = appraisalId;
            DisplayAlternateNames = displayAlternateNames;
            SectionNumber = sectionNumber;
        }

        public Id PropertyId { get; set; }
        public Id AppraisalId { get; set; }
        public int SectionNumber { get; set; }
        public bool DisplayAlternateNames { get; set; }

        public static Query Create(Id propertyId, Id appraisalId, int sectionNumber, bool displayAlternateNames) => new Query(propertyId, appraisalId, sectionNumber, displayAlternateNames);
    }

    public sealed class Data
    {
        public int CompetencyId { get; set; }
        public string CompetencyName { get; set; }
        public Boolean Completed { get; set; }


        /// <summary>
        /// Completed is exposed to consumers as IsCompleted on the progress DTO.
        /// </summary>
        public CompetencyProgressDTO ToCompetenciesProgressDTO()
        {
            return new CompetencyProgressDTO
            {
                CompetencyId = CompetencyId,
                CompetencyName = CompetencyName,
                IsCompleted = Completed
            };
        }
    }

    public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<AppraisalSection> _appraisalSectionReadRepo;
        /// <summary>
        /// Indicator answers are the only repository here that relates to completion, next to the
        /// section and competency lookups.
        /// </summary>
        private readonly IReadOnlyRepository<AppraisalIndicatorAnswer> _appraisalIndicatorAnswerReadRepo;
        private readonly IReadOnlyRepository<Competency> _competencyReadRepo;
        /// <summary>
        /// Cluster preferences are taken, as in the other handlers, to combine with
        /// DisplayAlternateNames when choosing names.
        /// </summary>
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<AppraisalIndicatorAnswer> appraisalIndicatorAnswerReadRepo, IReadOnlyRepository<AppraisalSection> appraisalSectionReadRepo, IReadOnlyRepository<Competency> competencyReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _appraisalIndicatorAnswerReadRepo = appraisalIndicatorAnswerReadRepo;
            _appraisalSectionReadRepo = appraisalSectionReadRepo;
            _competencyReadRepo = competencyReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }
    }
}
