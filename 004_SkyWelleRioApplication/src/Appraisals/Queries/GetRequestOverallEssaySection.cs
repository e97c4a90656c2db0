/*
 * Answers a query for one employee's essay answers within chosen sections of an appraisal request,
 * grouped by question. The handler reads the cluster preferences and checks that the request
 * exists, returning an Error result if either step fails. GetEssaySectionAnswers then loads the
 * matching appraisals, their forms, the appraiser employees, the answers and the questions through
 * read-only repositories. It joins these sets in memory into one Data per question, each holding
 * every appraiser's answer. Alternate appraiser names and question texts are used only when both
 * the query and the cluster preferences ask for them.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Questions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;
using Form = Sky.WelleRio.Domain.Forms.Form;
using Question = Sky.WelleRio.Domain.Questions.Question;

namespace Sky.WelleRio.Application.Appraisals.Queries
{
    public static partial class GetRequestOverallEssaySection
    {
        #region Query

        /// <summary>
        /// Built only through Create, because the constructor is private. Each SectionKey pairs an
        /// appraisal id with a section number, and the keys decide both which appraisals are loaded
        /// and which of their answers are kept.
        /// </summary>
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            private Query(Id propertyId, Id requestId , string employeeNumber , List<SectionKey> sectionKeys, bool displayAlternateNames)
            {
                PropertyId = propertyId;
                RequestId = requestId;
                EmployeeNumber = employeeNumber;
                SectionKeys = sectionKeys;
                DisplayAlternateNames = displayAlternateNames;
            }

            public Id PropertyId { get; set; }
            public Id RequestId { get; set; }
            public string EmployeeNumber { get; set; }
            public List<SectionKey> SectionKeys { get; set; }

            /// <summary>
            /// This is only a request. It takes effect when the cluster preference
            /// UseAlternateNames is also true.
            /// </summary>
            public bool DisplayAlternateNames { get; set; }

            public static Query Create(Id propertyId, Id requestId, string employeeNumber, List<SectionKey> sectionKeys, bool displayAlternateNames)
            {
                return new Query(propertyId, requestId, employeeNumber, sectionKeys, displayAlternateNames);
            }
        }

        #endregion Query

        #region Data

        /// <summary>
        /// One essay question's display text with the answers given to it. When the handler builds
        /// it, the answers are ordered by appraiser name.
        /// </summary>
        public sealed class Data
        {
            public string QuestionText { get; set; } = null;
            public List<QuestionAnswer> EssayAnswers { get; set; } = new List<QuestionAnswer>();

            /// <summary>
            /// Maps field by field to the contract DTO and passes the same EssayAnswers list to its
            /// setter.
            /// </summary>
            public OverallEssayDTO ToOverallEssayDTO()
            {
                return new OverallEssayDTO
                {
                    QuestionText = QuestionText,
                    EssayAnswers = EssayAnswers
                };
            }
        }
        #endregion Data

        #region Handler

        public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            /// <summary>
            /// Every lookup below filters by the query's PropertyId except the employee lookup,
            /// which matches on UserId alone.
            /// </summary>
            private readonly IReadOnlyRepository<AppraisalRequest> _requestReadRepo;
            private readonly IReadOnlyRepository<Domain.Appraisals.Appraisal> _appraisalReadRepo;
            private readonly IReadOnlyRepository<AppraisalSection> _appraisalSectionReadRepo;
            private readonly IReadOnlyRepository<AppraisalQuestionAnswer> _appraisalQuestionAnswerReadRepo;
            private readonly IReadOnlyRepository<Question> _questionReadRepo;
            private readonly IReadOnlyRepository<Form> _formReadRepo;
            private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;
            public Handler(IReadOnlyRepository<AppraisalRequest> requestReadRepo,
                            IReadOnlyRepository<Domain.Appraisals.Appraisal> appraisalReadRepo,
                            IReadOnlyRepository<AppraisalSection> appraisalSectionReadRepo,
                            IReadOnlyRepository<AppraisalQuestionAnswer> appraisalQuestionAnswerReadRepo,
                            IReadOnlyRepository<Question> questionReadRepo,
                            IReadOnlyRepository<Form> formReadRepo,
                            IReadOnlyRepository<Employee> employeeReadRepo,
                           GetClusterPreferences getClusterPreferences

                )
            {
                _requestReadRepo = requestReadRepo;
                _appraisalReadRepo = appraisalReadRepo;
                _appraisalSectionReadRepo = appraisalSectionReadRepo;
                _appraisalQuestionAnswerReadRepo = appraisalQuestionAnswerReadRepo;
                _questionReadRepo = questionReadRepo;
                _formReadRepo = formReadRepo;
                _employeeReadRepo = employeeReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            /// <summary>
            /// All work runs synchronously, and Task.FromResult wraps the outcome. Both an Error
            /// and a List&lt;Data&gt; are turned into the Result by implicit conversion.
            /// </summary>
            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;



                // Preferences are read before the request lookup, so a preference failure is
                // reported even when the request is also missing.
                var clusterPreferencesResult = _getClusterPreferences.GetData();
                if (clusterPreferencesResult.IsFailure)
                    return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);

                // Example: if the query asks for alternate names but the cluster's
                // UseAlternateNames is false, this is false and the standard names and texts are
                // shown.
                var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;


                // The found request is used only as an existence check. GetEssaySectionAnswers
                // filters appraisals again by the same property and request ids.
                var request2 = _requestReadRepo
                    .GetAll()
                    .Where(r => r.PropertyId == query.PropertyId && r.RequestId == query.RequestId)
                    .TryFirst();


                if (request2.HasNoValue)
                    return Task.FromResult<Result<List<Data>, Error>>(Error.NotFound(nameof(AppraisalRequest), nameof(AppraisalRequest), $"{query.PropertyId}-{query.RequestId}"));


                // With empty SectionKeys no appraisals match, and the result is an empty list that
                // is still a success.
                var employeeAppraisals = GetEssaySectionAnswers(query, isUseAlternateNames);


                return Task.FromResult<Result<List<Data>, Error>>(employeeAppraisals);
            }

            #region Private Methods


            /// <summary>
            /// Per-appraisal projection carrying the appraiser's chosen display name and photo key
            /// into the final join on AppraisalId.
            /// </summary>
            private class AppraisalDTO
            {

                public Id PropertyId { get; set; } = null;
                public Id AppraisalId { get; set; } = null;
                public Id AppraisalTypeId { get; set; } = null;
                public string AppraiserName { get; set; } = null;

                public string AppraiserPhotoKey { get; set; }
            }

            /// <summary>
            /// The answered essay questions of the query's section keys, one Data per question with
            /// every appraiser's answer. Blank answers that are not marked N/A, and appraisals still
            /// Assigned, are left out.
            /// </summary>
            private List<Data> GetEssaySectionAnswers(Query query, bool isUseAlternateNames)
            {
                // Example: keys (7,2), (7,3) and (9,2) give appraisal ids 7 and 9. Which sections
                // count is checked later, against the answers.
                var appraisalIds = query.SectionKeys.Select(k => Id.Of(k.AppraisalId)).Distinct().ToList();
                // Appraisals still in Assigned state are excluded here, so their answers never
                // reach the output even when a key names them.
                var appraisals = _appraisalReadRepo.GetAll()
                    .Where(a => a.PropertyId == query.PropertyId && a.RequestId == query.RequestId
                        && a.EmployeeNumber == query.EmployeeNumber && appraisalIds.Contains(a.AppraisalId) && a.StateId != AppraisalState.Assigned.StateId)
                    .ToList();

                var formIds = appraisals.Select(a => a.FormId).Distinct().ToList();
                var forms = _formReadRepo.GetAll()
                    .Where(f => f.PropertyId == query.PropertyId && formIds.Contains(f.FormId))
                    .ToList();
                // Employees without a UserId are skipped. An appraisal whose appraiser is not
                // found still gets a DTO, with a null name and photo key.
                var appraiserUserIds = appraisals.Select(a => a.AppraiserUserId).Distinct().ToList();
                var appraisers = _employeeReadRepo.GetAll()
                    .Where(e => e.UserId != null && appraiserUserIds.Contains(e.UserId))
                    .ToList();

                // The alternate display name wins only when alternates are on and that name is not
                // blank or whitespace; otherwise DisplayName is used.
                var appraisalDTOs = appraisals.Select(a =>
                {
                    var appraiser = appraisers.FirstOrDefault(e => e.UserId == a.AppraiserUserId);
                    return new AppraisalDTO
                    {
                        PropertyId = a.PropertyId,
                        AppraisalId = a.AppraisalId,
                        AppraisalTypeId = forms.FirstOrDefault(f => f.FormId == a.FormId)?.AppraisalTypeId,
                        AppraiserName = appraiser == null ? null
                            : isUseAlternateNames && !string.IsNullOrWhiteSpace(appraiser.DisplayNameAlternate) ? appraiser.DisplayNameAlternate : appraiser.DisplayName,
                        AppraiserPhotoKey = appraiser?.PhotoKey
                    };
                }).ToList();

                // Only the appraisals that passed the state and employee filters are used, so
                // answers of excluded appraisals are not fetched.
                var foundAppraisalIds = appraisals.Select(a => a.AppraisalId).ToList();
                // The database query narrows answers only by property and appraisal id. After
                // ToList, the exact appraisal-and-section match runs in memory. In the earlier
                // example, an answer from appraisal 9 in section 3 is dropped. A blank or
                // whitespace answer survives only if it is marked N/A.
                var answers = _appraisalQuestionAnswerReadRepo.GetAll()
                    .Where(q => q.PropertyId == query.PropertyId && foundAppraisalIds.Contains(q.AppraisalId))
                    .ToList()
                    .Where(q => query.SectionKeys.Any(k => k.AppraisalId == (int)q.AppraisalId && k.SectionNumber == q.SectionNumber))
                    .Where(q => q.IsNA || !string.IsNullOrWhiteSpace(q.EssayAnswer))
                    .ToList();

                var questionIds = answers.Select(a => a.QuestionId).Distinct().ToList();
                var questions = _questionReadRepo.GetAll()
                    .Where(q => q.PropertyId == query.PropertyId && questionIds.Contains(q.QuestionId))
                    .ToList();

                // Both joins are inner joins. An answer whose question was not found under the
                // property, or whose appraisal has no DTO, is dropped. Answers are grouped by
                // QuestionId, and the first row of each group supplies the question text,
                // alternate or standard by the same blank check as for names. Within a group,
                // answers are sorted by appraiser name with the default string comparer, so
                // answers with a null appraiser name come first.
                return answers
                    .Join(questions, a => a.QuestionId, q => q.QuestionId, (answer, question) => new { answer, question })
                    .Join(appraisalDTOs, a => a.answer.AppraisalId, d => d.AppraisalId, (a, appraisal) => new { a.answer, a.question, appraisal })
                    .GroupBy(a => a.question.QuestionId)
                    .Select(questionGroup => new Data
                    {
                        QuestionText = isUseAlternateNames && !string.IsNullOrWhiteSpace(questionGroup.First().question.QuestionTextAlternate)
                            ? questionGroup.First().question.QuestionTextAlternate
                            : questionGroup.First().question.QuestionText,
                        EssayAnswers = questionGroup
                            .Select(a => new QuestionAnswer
                            {
                                AppraiserName = a.appraisal.AppraiserName,
                                AppraiserPhotoKey = a.appraisal.AppraiserPhotoKey,
                                EssayAnswer = a.answer.EssayAnswer,
                                IsNAAnswer = a.answer.IsNA
                            })
                            .OrderBy(a => a.AppraiserName)
                            .ToList()
                    })
                    .ToList();
            }

           
            #endregion Private Methods



        }
        #endregion Handler

    }
}
