/*
 * Looks up one question by its property and question ids and returns it together with the name of
 * its appraisal method. The handler first loads cluster preferences. It then filters questions on
 * the id pair, inner-joins them to appraisal methods on the method id, and takes the first joined
 * row. The method name comes from the alternate name only when the query asks for it, the cluster
 * allows it and the alternate is not blank. A missing question, or one whose method id matches no
 * method, gives a not-found error; otherwise Data is returned and can be mapped to a QuestionDTO.
 */
using Sky.WelleRio.Resources;
using MediatR;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Questions.Contracts;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using MaybeType = CSharpFunctionalExtensions.Maybe;
using Sky.WelleRio.Domain.Questions;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Application.Clusters.Queries.Common;

namespace Sky.WelleRio.Application.Questions.Queries;
public static class GetQuestionById
{
    /// <summary>
    /// Built only through Create, because the constructor is private; the setters stay public, so
    /// values can still be changed after creation.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        private Query(
           Id propertyId,
           Id questionId,
           bool displayAlternateNames
           )
        {
            PropertyId = propertyId;
            QuestionId = questionId;
            DisplayAlternateNames = displayAlternateNames;
        }

        public Id PropertyId { get; set; } = default!;
        public Id QuestionId { get; set; } = default!;
        public bool DisplayAlternateNames { get; set; }

        public static Query Create(Id propertyId, Id questionId, bool displayAlternateNames)
            => new Query(propertyId, questionId, displayAlternateNames);
    }
    public class Data
    {
        public Id PropertyId { get; set; } = default!;
        public string QuestionText { get; set; } = default!;
        public string? QuestionTextAlternate { get; set; } = default!;
        public Id AppraisalMethodId { get; set; } = default!;
        public string AppraisalMethodName { get; set; } = default!;
        public int? AnswerMaximumCharactersCount { get; set; } = default!;

        /// <summary>
        /// Copies every field one to one, so the DTO carries whichever method name the handler
        /// chose.
        /// </summary>
        public QuestionDTO ToQuestionDTO()
            => new QuestionDTO()
            {
                PropertyId = PropertyId,
                QuestionText = QuestionText,
                QuestionTextAlternate = QuestionTextAlternate,
                AppraisalMethodId = AppraisalMethodId,
                AppraisalMethodName = AppraisalMethodName,
                AnswerMaximumCharactersCount = AnswerMaximumCharactersCount,
            };
    }
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private readonly IReadOnlyRepository<Question> _questionReadRepo;
        private readonly IReadOnlyRepository<AppraisalMethod> _appraisalMethodReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Question> questionReadRepo,
            IReadOnlyRepository<AppraisalMethod> appraisalMethodReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _questionReadRepo = questionReadRepo;
            _appraisalMethodReadRepo = appraisalMethodReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // Preferences are read before either repository; if that read fails, its error is
            // returned as is and no question lookup happens.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<Data, Error>>(clusterPreferences.Error); ;
            var question = _questionReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId && x.QuestionId == query.QuestionId);
            var appraisalMethod = _appraisalMethodReadRepo.GetAll();

            // Both switches must be on: with DisplayAlternateNames true but UseAlternateNames
            // false, the primary Name is used.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreferences.Value.UseAlternateNames;

            // This is an inner join, so a question whose AppraisalMethodId matches no
            // AppraisalMethod.ID yields no row and ends as not found. Only the method name goes
            // through the alternate-name choice; both question texts are copied as stored.
            var result = question.Join(appraisalMethod,
            question => question.AppraisalMethodId,
            appraisalMethod => appraisalMethod.ID,
            (question, appraisalMethod) => new Data
            {
                PropertyId = question.PropertyId,
                AnswerMaximumCharactersCount = question.AnswerMaximumCharactersCount,
                AppraisalMethodId = question.AppraisalMethodId,
                QuestionText = question.QuestionText,
                QuestionTextAlternate = question.QuestionTextAlternate,
                AppraisalMethodName = isUseAlternateNames && !string.IsNullOrWhiteSpace(appraisalMethod.NameAlternate)
                ? appraisalMethod.NameAlternate
                : appraisalMethod.Name
            }).TryFirst();

            // TryFirst gives an empty Maybe when no row joined; the error names the Question
            // entity and carries the property id and question id separated by " - ".
            if (result.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound(nameof(Question), nameof(Question), $"{query.PropertyId} - {query.QuestionId}"));

            // Data converts implicitly to a successful Result.
            return Task.FromResult<Result<Data, Error>>(result.Value);

        }
    }
}
