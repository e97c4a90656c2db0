/*
 * Lists one property's questions, each with its appraisal method name and the number of distinct
 * forms that use it. The handler first loads cluster preferences and returns their error unchanged
 * if that fails. It then builds a single composable query that joins questions to appraisal
 * methods, optionally filters by method, and uses alternate texts when both the request and the
 * cluster allow them. It applies an optional text search and runs the query as a list sorted by
 * question text.
 */
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Questions.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Questions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Questions.Queries
{
    public static class GetQuestions
    {
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            /// <summary>
            /// The constructor is private, so callers build a query only through Create.
            /// </summary>
            private Query(
                Id propertyId,
                bool displayAlternateNames,
                Id appraisalMethodId,
                string search
            )
            {
                PropertyId = propertyId;
                AppraisalMethodId = appraisalMethodId;
                DisplayAlternateNames = displayAlternateNames;
                Search = search;
            }

            public Id PropertyId { get; set; }
            public bool DisplayAlternateNames { get; set; }

            /// <summary>
            /// A null value means questions of every appraisal method are returned.
            /// </summary>
            public Id AppraisalMethodId { get; private set; }

            public string Search { get; set; }

            public static Query Create(
                Id propertyId,
                bool displayAlternateNames,
                Id appraisalMethodId,
                string search
            )
            {
                return new Query(propertyId, displayAlternateNames, appraisalMethodId, search);
            }
        }

        public class Data
        {
            
            /// <summary>
            /// Flattens the row into the list contract, converting both Id values to int through
            /// Id's explicit conversion.
            /// </summary>
            public QuestionListDTO ToQuestionListDTO()
            {
                return new QuestionListDTO
                {
                    PropertyId = (int)PropertyId,
                    QuestionText = QuestionText,
                    AppraisalMethodName = AppraisalMethodName,
                    QuestionId = (int)QuestionId,
                    FormsCount = FormsCount
                };
            }

            public Id PropertyId { get; set; }= null;
            public Id QuestionId { get; set; }= null;
            public string QuestionText { get; set; }= null;
            public string AppraisalMethodName { get; set; }= null;
            /// <summary>
            /// Counts distinct FormId values among the property's form-section rows for this
            /// question, so a question placed twice on one form counts once.
            /// </summary>
            public int FormsCount { get; set; }
        }

        public sealed class Handler
            : IRequestHandler<
                QueryEnvelope<Query, Result<List<Data>, Error>>,
                Result<List<Data>, Error>
            >
        {
            private readonly IReadOnlyRepository<Question> _questionReadRepo;
            private readonly IReadOnlyRepository<FormSectionQuestion> _formSectionQuestionReadRepo;
            private readonly IReadOnlyRepository<AppraisalMethod> _appraisalMethodReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(
            IReadOnlyRepository<Question> questionReadRepo,
                IReadOnlyRepository<FormSectionQuestion> formSectionQuestionReadRepo,
                IReadOnlyRepository<AppraisalMethod> appraisalMethodReadRepo,
                GetClusterPreferences getClusterPreferences
            )
            {
                _questionReadRepo = questionReadRepo;
                _formSectionQuestionReadRepo = formSectionQuestionReadRepo;
                _appraisalMethodReadRepo = appraisalMethodReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            public Task<Result<List<Data>, Error>> Handle(
                QueryEnvelope<Query, Result<List<Data>, Error>> request,
                CancellationToken cancellationToken
            )
            {
                 var query = request.Query;

                 // Preferences are read before any query is built, and a failure short-circuits
                 // the handler.
                 var clusterPreferences = _getClusterPreferences.GetData();
                    if (clusterPreferences.IsFailure)
                        return Task.FromResult(Result.Failure<List<Data>, Error>(clusterPreferences.Error));


                var questionQuery = _questionReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId);
                // Both sources are filtered to the same property, so FormsCount ignores rows from
                // other properties.
                var formSectionQuestionQuery = _formSectionQuestionReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId);
                var appraisalMethodQuery=_appraisalMethodReadRepo.GetAll();

                // Alternate names apply only when the caller asks and the cluster enables them.
                // Even then, each field falls back to its regular text when the alternate is null
                // or whitespace.
                var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

                // The inner join drops any question whose AppraisalMethodId matches no method.
                // FormsCount runs as a correlated subquery per question. Rows (Q1,F1), (Q1,F1),
                // (Q1,F2) give one group with 2 distinct forms, and no rows give FirstOrDefault's
                // 0.
                var getQuestionsQueryResult =
                    questionQuery.Join(appraisalMethodQuery,
                            question => question.AppraisalMethodId,
                            appraisalMethod => appraisalMethod.ID,
                            (question, appraisalMethod) => new
                            {
                                question, appraisalMethod
                            }).Where(x => query.AppraisalMethodId == null || x.question.AppraisalMethodId == query.AppraisalMethodId)
                        .Select(x => new Data
                        {
                            PropertyId = x.question.PropertyId,
                            QuestionId = x.question.QuestionId,
                            QuestionText = isUseAlternateNames &&
                                           !string.IsNullOrWhiteSpace(x.question.QuestionTextAlternate)
                                ? x.question.QuestionTextAlternate
                                : x.question.QuestionText,
                            AppraisalMethodName = isUseAlternateNames &&
                                                  !string.IsNullOrWhiteSpace(x.appraisalMethod.NameAlternate)
                                ? x.appraisalMethod.NameAlternate
                                : x.appraisalMethod.Name,

                            FormsCount = formSectionQuestionQuery.Where(y=>y.QuestionId==x.question.QuestionId).GroupBy(y=>y.QuestionId).Select(g=>g.Select(y=>y.FormId).Distinct().Count()).FirstOrDefault()
                        });

                // The search matches the already chosen question text and method name, so it finds
                // what the caller sees, alternates included. A null or whitespace-only search
                // applies no filter.
                if (!string.IsNullOrWhiteSpace(query.Search))
                    getQuestionsQueryResult = getQuestionsQueryResult
                        .Search(x => x.QuestionText, x => x.AppraisalMethodName)
                        .Containing(query.Search)
                        .OrderBy(p => p.QuestionText);

                // The query runs synchronously here. The ordering by question text applies whether
                // or not a search was added.
                var result = getQuestionsQueryResult.OrderBy(p => p.QuestionText).ToList();


                // The returned task has already completed, because all the work happens before
                // this line.
                return Task.FromResult(Result.Success<List<Data>, Error>(result));
            }
        }
    }
}
