/*
 * Lists the sections of one appraisal with their appraisal method and how far each has been
 * answered. The handler first checks the cluster preferences and that the property exists. It then
 * loads the appraisal with its sections and answers, and joins each section to its method. It
 * counts answered and total questions per section and returns the rows ordered by section number.
 * Data.ToApprisalSectionsMainDetailsDTO turns the two counts into a percentage.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetApprisalSectionsMainDetails
{
    public sealed class Query
        : IQuery<Result<List<Data>, Error>>
    {
        private Query(Id propertyId, Id appraisalId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            AppraisalId = appraisalId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id PropertyId { get; set; }

        public Id AppraisalId { get; set; }

        public bool DisplayAlternateNames { get; set; }

        /// <summary>
        /// The only factory, as the constructor is private; the values are stored unchanged.
        /// </summary>
        public static Query Create(Id propertyId, Id appraisalId, bool displayAlternateNames) => new(propertyId, appraisalId, displayAlternateNames);
    }

    public sealed class Data
    {
        public int SectionNumber { get; set; }

        public string SectionTitle { get; set; } = default!;

        public int AppraisalMethodId { get; set; }

        public string AppraisalMethodName { get; set; } = default!;

        public DateTime? LastModifiedOn { get; set; }

        /// <summary>
        /// Both counts come from essay answers for essay sections and from indicator answers for
        /// every other method.
        /// </summary>
        public int AnsweredQuestions { get; set; }

        public int TotalQuestions { get; set; }

        /// <summary>
        /// The percentage is null when a section has no questions, so no division by zero occurs.
        /// Math.Round rounds midpoints to even by default: 3 of 7 gives 42.857 and becomes 43,
        /// while 1 of 8 gives 12.5 and becomes 12.
        /// </summary>
        public AppraisalSectionDTO ToApprisalSectionsMainDetailsDTO()
        {
            var answeredQuestionsPercentage = TotalQuestions > 0
            ? (int?)Math.Round((AnsweredQuestions * 100.0) / TotalQuestions)
            : null;

            return new AppraisalSectionDTO
            {
                AnsweredQuestionsPercentage = answeredQuestionsPercentage,
                AppraisalMethodId = AppraisalMethodId,
                LastModifiedOn = LastModifiedOn,
                AppraisalMethodName = AppraisalMethodName,
                SectionNumber = SectionNumber,
                SectionTitle = SectionTitle
            };
        }
    }

    public sealed class Handler
            : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<AppraisalSection> _appraisalSectionReadRepo;
        private readonly IReadOnlyRepository<AppraisalMethod> _appraisalMethodReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(
            IReadOnlyRepository<AppraisalSection> appraisalSectionReadRepo,
            IReadOnlyRepository<Appraisal> appraisalReadRepo,
            IReadOnlyRepository<AppraisalMethod> appraisalMethodReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalSectionReadRepo = appraisalSectionReadRepo;
            _appraisalMethodReadRepo = appraisalMethodReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);
            // Alternate titles and method names need both the query flag and the cluster's
            // UseAlternateNames; either one false keeps primary names.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // The property serves as an existence check: a missing one returns not-found before
            // the appraisal is read.
            var property = _propertyReadRepo.Find(new PropertyPKSpecification(query.PropertyId)).TryFirst();
            if (property.HasNoValue)
                return Task.FromResult<Result<List<Data>, Error>>(Error.NotFound("Property", "Property", query.PropertyId));

            // The appraisal is read with every section and its answers, so progress is counted
            // from what the appraiser has saved so far.
            var appraisal = _appraisalReadRepo.Find(new AppraisalPKSpecificationWithAnswers(query.PropertyId, query.AppraisalId)).TryFirst();
            if (appraisal.HasNoValue)
                return Task.FromResult<Result<List<Data>, Error>>(Error.NotFound("Appraisal", "Appraisal", $"{query.PropertyId}-{query.AppraisalId}"));

            // All appraisal methods are loaded into memory, so the join below runs in LINQ to
            // Objects against the loaded sections.
            var methods = _appraisalMethodReadRepo.GetAll().ToList();

            // An essay question counts as answered when it has text or is marked not applicable;
            // an indicator when it has a score, a score scale or is marked not applicable.
            var result = appraisal.Value.AppraisalSections
                .Join(methods, s => s.AppraisalMethodId, m => m.ID, (s, m) => new Data
                {
                    SectionNumber = s.SectionNumber,
                    SectionTitle = isUseAlternateNames && !string.IsNullOrWhiteSpace(s.SectionTitleAlternate) ? s.SectionTitleAlternate : s.SectionTitle,
                    AppraisalMethodId = (int)m.ID,
                    AppraisalMethodName = isUseAlternateNames && !string.IsNullOrWhiteSpace(m.NameAlternate) ? m.NameAlternate : m.Name,
                    LastModifiedOn = s.LastModifiedOn,
                    AnsweredQuestions = s.AppraisalMethodId == AppraisalMethod.Essay.ID
                        ? s.AppraisalQuestionAnswers.Count(a => a.EssayAnswer != null || a.IsNA)
                        : s.AppraisalIndicatorAnswers.Count(a => a.Score != null || a.ScoreScaleId != null || a.IsNA),
                    TotalQuestions = s.AppraisalMethodId == AppraisalMethod.Essay.ID
                        ? s.AppraisalQuestionAnswers.Count
                        : s.AppraisalIndicatorAnswers.Count
                })
                .OrderBy(d => d.SectionNumber)
                .ToList();

            return Task.FromResult<Result<List<Data>, Error>>(result);
        }
    }
}
