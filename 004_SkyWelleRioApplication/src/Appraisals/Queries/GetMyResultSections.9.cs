/*
 * Returns one resource's essay appraisal results for one cycle, grouped into sections by title.
 * Handle loads the resource's appraisals, keeps usable essay answers, and inner-joins them with
 * question properties, property sections, appraisers and each appraisal's type. Rows are grouped
 * by normalised section title, and a managerial row is preferred for each section's header.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static partial class GetMyResultSections
{
    public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>

    {
        /// <summary>
        /// Appraisal type falls through Self, Managerial and Subordinate, and anything else becomes
        /// Peer. With no appraiser the answer counts as NA. Scores round half away from zero, so
        /// 2.5 becomes 3 and 3.49 becomes 3; a null score stays null.
        /// </summary>
        private ScoreDTO MapScore((IndicatorAnswerDTO i, string scoreDescription, decimal? score, AppraiserDTO appraiser, bool appraiserExist) a) => new()
        {
            AppraisalType = a.appraiser.AppraisalTypeId == AppraisalType.Self ? AppraisalTypes.Self :
                            a.appraiser.AppraisalTypeId == AppraisalType.Managerial ? AppraisalTypes.Managerial : a.appraiser.AppraisalTypeId == AppraisalType.Subordinate ? AppraisalTypes.Subordinate : AppraisalTypes.Peer,
            AppraiserName = a.appraiser.AppraiserName,
            IsNAAnswer = a.appraiserExist ? a.i.competency.category.section.indicator.IsNA : true,
            Score = a.score == null ? null : (int?)Math.Round(a.score.Value, 0, MidpointRounding.AwayFromZero),
            ScoreDescription = a.scoreDescription
        };

        /// <summary>
        /// Pairs the appraiser's name with the notes stored on the answer's indicator.
        /// </summary>
        private NotesDTO MapNotes((IndicatorAnswerDTO i, AppraiserDTO appraiserUser) a) => new()
        {
            AppraiserName = a.appraiserUser.AppraiserName,
            Notes = a.i.competency.category.section.indicator.Notes
        };

        /// <summary>
        /// Runs synchronously and returns a success result inside an already completed task.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            // Materialised once so the in-memory joins and the section query predicate reuse the
            // same list.
            var appraisals = _repository.QueryAllAppraisalsForResource(filter => filter.ResourceId == request.Query.ResourceId && filter.AppraisalCycleId == request.Query.AppraisalCycleId)
                .ToList();

            // Only essay-method sections count, and an answer is kept when it is flagged NA or its
            // essay text is not blank or whitespace.
            var answers = appraisals.SelectMany(s => s.AppraisalSections)
                .Where(a => a.AppraisalMethodId == AppraisalMethod.Essay)
                .SelectMany(a => a.AppraisalQuestionAnswers)
                .Where(q => q.IsNA || !string.IsNullOrWhiteSpace(q.EssayAnswer))
                .ToList();

            // These ids narrow the property query to questions that can match an answer.
            var formIds = appraisals.Select(a => a.FormId).ToList();
            var questionIds = answers.Select(a => a.QuestionId).ToList();

            // Appraisals without an appraiser are skipped here and in forms, so the inner joins
            // below drop their answers too.
            var appraisers = appraisals
                .Where(s => s.Appraiser != null)
                .Select(s => new AppraiserDTO
                {
                    AppraiserUserId = s.Appraiser!.AppraiserUserId,
                    AppraiserName = s.Appraiser.AppraiserName,
                    AppraisalTypeId = s.Appraiser.AppraisalTypeId
                })
                .ToList();

            var forms = appraisals
                .Where(s => s.Appraiser != null)
                .Select(s => new { s.AppraisalId, AppraisalTypeId = s.Appraiser!.AppraisalTypeId })
                .ToList();

            // Every join is inner, so an answer with no matching property, section, appraisal,
            // appraiser or form row is left out. Grouping on the trimmed, lower-cased title merges
            // "Goals " and "goals" into one section.
            var sections =
                from answer in answers
                join question in _propertiesRepository.QueryAllProperties(filter => formIds.Contains(filter.FormId) && questionIds.Contains(filter.QuestionId))
                    on new { answer.PropertyId, answer.QuestionId } equals new { question.PropertyId, question.QuestionId }
                join section in _properiesSectionRepository.QueryAllPropertySections(filter => appraisals.Any(s => s.AppraisalId == filter.AppraisalId))
                    on new { answer.PropertyId, answer.AppraisalId, answer.SectionNumber } equals new { section.PropertyId, section.AppraisalId, section.SectionNumber }
                join appraisal in appraisals
                    on new { section.PropertyId, section.AppraisalId } equals new { appraisal.PropertyId, appraisal.AppraisalId }
                join appraiser in appraisers
                    on appraisal.AppraiserUserId equals appraiser.AppraiserUserId
                let sectionTitle = section.SectionTitle
                join form in forms
                    on appraisal.AppraisalId equals form.AppraisalId
                let title = sectionTitle.Trim().ToLower()
                group new
                {
                    // Each row's type label uses the same Self, Managerial, Subordinate, otherwise
                    // Peer mapping as MapScore, but compares against the type ids.
                    answer,
                    section,
                    question,
                    appraisal,
                    appraiser,
                    AppraisalType = form.AppraisalTypeId == AppraisalType.Self.ID ? AppraisalTypes.Self :
                                    form.AppraisalTypeId == AppraisalType.Managerial.ID ? AppraisalTypes.Managerial : form.AppraisalTypeId == AppraisalType.Subordinate.ID ? AppraisalTypes.Subordinate : AppraisalTypes.Peer,
                    section.SectionNumber,
                    sectionTitle
                } by new { title } into sectionGroup
                let managerial = sectionGroup.Where(s => s.AppraisalType == AppraisalTypes.Managerial).FirstOrDefault()
                let part = managerial ?? sectionGroup.First()
                select new Data
                {
                    // A section is reviewed when any row came from a managerial appraisal; that
                    // row supplies the number, title and type, otherwise the first row does. NA
                    // answers get no score or description, and essays are sorted by appraisal
                    // type, descending.
                    IsReviewed = managerial != null,
                    SectionNumber = part.SectionNumber,
                    SectionTitle = part.sectionTitle,
                    AppraisalType = part.AppraisalType,
                    Essays = sectionGroup
                        .Select(s => new ScoreDTO
                        {
                            IsReviewed = managerial != null,
                            TypeOfCompetency = TypeOfCompetencies.Essays,
                            AppraisalType = s.AppraisalType,
                            AppraiserName = s.appraiser.AppraiserName,
                            Notes = s.answer.EssayNotes,
                            Score = s.answer.IsNA ? null : s.answer.NumericValue,
                            ScoreDescription = s.answer.IsNA ? null : s.question.Title,
                            IsNAAnswer = s.answer.IsNA
                        })
                        .OrderByDescending(i => i.AppraisalType)
                        .ToList()
                };

            // Sections are ordered by their chosen appraisal type, then by section number.
            return Task.FromResult(Result.Success<List<Data>, Error>(sections
                .OrderBy(x => x.AppraisalType)
                .ThenBy(s => s.SectionNumber)
                .ToList()));
        }
    }
}
