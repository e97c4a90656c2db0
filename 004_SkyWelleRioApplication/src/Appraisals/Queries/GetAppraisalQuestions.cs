/*
 * Builds the essay part of one appraisal section: the section title and its questions, each paired
 * with the stored answer. Handler reads the cluster preferences, then loads the section together
 * with its answers and fetches the questions those answers refer to. It joins the two into Data
 * sorted by question number, and ToEssaySectionDTO maps that to the outgoing contract. A missing
 * section is the only NotFound case; a section without answers yields an empty question list.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Appraisals.Queries;
public static class GetAppraisalQuestions
{
    /// <summary>
    /// Identifies the section by appraisal and section number inside a property; built only through
    /// Create.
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
    /// Names are resolved before they land here, so ToEssaySectionDTO only copies.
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

        public Task<Result<Data, NetCore.Exception.Error>> Handle(QueryEnvelope<Query, Result<Data, NetCore.Exception.Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<Data, NetCore.Exception.Error>>(clusterPreferences.Error);
            // Alternate text is used only when both the request and the cluster allow it, and each
            // text still falls back to the primary one when its alternate is null or whitespace.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // The section is read with its essay answers; a missing section is NotFound.
            var section = _appraisalSectionReadRepo.GetAll()
                .Include("AppraisalQuestionAnswers")
                .Where(s => s.PropertyId == query.PropertyId && s.AppraisalId == query.AppraisalId && s.SectionNumber == query.SectionNumber)
                .TryFirst();
            // The NotFound key joins appraisal id and section number with a dash.
            if (section.HasNoValue)
                return Task.FromResult<Result<Data, NetCore.Exception.Error>>(NetCore.Exception.Error.NotFound("AppraisalSection", "AppraisalSection", $"{query.AppraisalId}-{query.SectionNumber}"));

            // Question ids come from the loaded answers, so only questions answered in this
            // section are fetched, limited to the property.
            var questionIds = section.Value.AppraisalQuestionAnswers.Select(a => a.QuestionId).ToList();
            var questions = _questionReadRepo.GetAll()
                .Where(q => q.PropertyId == query.PropertyId && questionIds.Contains(q.QuestionId))
                .ToList();

            // Questions come from an inner join of answers with questions on QuestionId, so an
            // answer whose question is not found in the property is dropped. The answer supplies
            // the number, essay text and NA flag; the question supplies the text and character
            // limit. The result is ordered by the answer's QuestionNumber.
            var data = new Data
            {
                SectionTitle = isUseAlternateNames && !string.IsNullOrWhiteSpace(section.Value.SectionTitleAlternate) ? section.Value.SectionTitleAlternate : section.Value.SectionTitle,
                Questions = section.Value.AppraisalQuestionAnswers
                    .Join(questions, a => a.QuestionId, q => q.QuestionId, (a, q) => new Question
                    {
                        QuestionId = (int)q.QuestionId,
                        QuestionNumber = a.QuestionNumber,
                        QuestionText = isUseAlternateNames && !string.IsNullOrWhiteSpace(q.QuestionTextAlternate) ? q.QuestionTextAlternate : q.QuestionText,
                        EssayAnswer = a.EssayAnswer,
                        IsNAAnswer = a.IsNA,
                        AnswerMaximumCharactersCount = q.AnswerMaximumCharactersCount
                    })
                    .OrderBy(q => q.QuestionNumber)
                    .ToList()
            };

            return Task.FromResult<Result<Data, NetCore.Exception.Error>>(data);
        }


    }


}
