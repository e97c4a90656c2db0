using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Sky.WelleRio.Application.Appraisals.Contracts;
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

namespace Sky.WelleRio.Application.Appraisals.Queries;
/// <summary>
/// Read-side query for the essay questions of one appraisal section, along with the section title.
/// </summary>
public static class GetAppraisalQuestions
{
    /// <summary>
    /// Built only through Create, which passes each value straight into the private constructor.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, NetCore.Exception.Error>>
    {
        private Query(Id propertyId, Id appraisalId, int sectionNumber, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            AppraisalId = appraisalId;
            SectionNumber = sectionNumber;
            DisplayAlternateNames = displayAlternateNames;
        }
        public Id PropertyId { get; set; }
        public Id AppraisalId { get; set; }
        public int SectionNumber { get; set; }
        /// <summary>
        /// Alternate names are meant to depend on this flag together with the cluster preference.
        /// </summary>
        public bool DisplayAlternateNames { get; set; }
        public static Query Create(Id propertyId, Id appraisalId, int sectionNumber, bool displayAlternateNames)
        {
            return new Query
            (
                propertyId: propertyId,
                appraisalId: appraisalId,
                sectionNumber: sectionNumber,
                displayAlternateNames: displayAlternateNames
            );
        }
    }
    /// <summary>
    /// The questions list is passed into the DTO by reference, not copied.
    /// </summary>
    public sealed class Data
    {
        public string SectionTitle { get; set; }
        public List<Question> Questions { get; set; }
        public EssaySectionDTO ToEssaySectionDTO()
        {
            return new EssaySectionDTO()
            {
                Questions = Questions,
                SectionTitle = SectionTitle,
            };
        }
    }
    /// <summary>
    /// Reads sections and questions, and takes the cluster preference lookup used when choosing
    /// names.
    /// </summary>
    public sealed class Handler :
        IRequestHandler<QueryEnvelope<Query, Result<Data, NetCore.Exception.Error>>, Result<Data, NetCore.Exception.Error>>
    {
        private readonly IReadOnlyRepository<Domain.Appraisals.AppraisalSection> _appraisalSectionReadRepo;
        private readonly IReadOnlyRepository<Domain.Questions.Question> _questionReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(
            IReadOnlyRepository<Domain.Appraisals.AppraisalSection> appraisalSectionReadRepo,
            IReadOnlyRepository<Domain.Questions.Question> questionReadRepo,
            GetClusterPreferences getClusterPreferences
            )
        {
            _appraisalSectionReadRepo = appraisalSectionReadRepo;
            _questionReadRepo = questionReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }


    }


}
