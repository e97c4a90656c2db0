/*
 * Lists basic details of a property's questions for one appraisal method: each question's id, the
 * text to display, and whether any form section question of that property refers to it. Handle
 * reads cluster preferences, filters questions by property and method, and projects each one to
 * Data with its chosen text and usage flag. It then sorts by that text and applies the optional
 * search in memory. A failed preference lookup is returned as the error; otherwise the list is
 * returned, possibly empty.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Questions.Contracts;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Questions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Questions.Queries;

public static class GetQuestionsBasicDetails
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        /// <summary>
        /// Private, so queries are built only through Create.
        /// </summary>
        private Query(Id propertyId,Id appraisalMethodId, bool displayAlternateNames,string search)
        {
            PropertyId = propertyId;
            AppraisalMethodId = appraisalMethodId;
            DisplayAlternateNames = displayAlternateNames;
            Search = search;
        }

        public Id PropertyId { get; set; } 
        public Id AppraisalMethodId { get; private set; } 
        public bool DisplayAlternateNames { get; set; } 
        public string Search { get; set; } 

        public static Query Create(Id propertyId, Id appraisalMethodId, bool displayAlternateNames, string search)
            => new Query(propertyId, appraisalMethodId, displayAlternateNames, search);
    }

    public class Data
    {
        public Id QuestionId { get; set; } = null!;
        public string QuestionText { get; set; } = null!;
        public bool IsUsed { get; set; }

        /// <summary>
        /// Maps to the contract DTO, converting the id to int by explicit cast.
        /// </summary>
        public QuestionBasicDetailsDTO ToQuestionBasicDetailsDTO()
        {
            return new QuestionBasicDetailsDTO
            {
                QuestionId = (int)QuestionId,
                QuestionText = QuestionText,
                IsUsed = IsUsed
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<Question> _questionReadRepo;
        private readonly IReadOnlyRepository<FormSectionQuestion> _formSectionQuestionReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(
            IReadOnlyRepository<Question> questionReadRepo,
            IReadOnlyRepository<FormSectionQuestion> formSectionQuestionReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _questionReadRepo = questionReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _formSectionQuestionReadRepo = formSectionQuestionReadRepo;
        }

        /// <summary>
        /// Runs synchronously; the cancellation token is not consulted.
        /// </summary>
        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var getClusterResult = _getClusterPreferences.GetData();

            if(getClusterResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(getClusterResult.Error);

            var questions = _questionReadRepo
                .GetAll()
                .Where
                (
                    x => x.PropertyId == query.PropertyId &&
                    x.AppraisalMethodId == query.AppraisalMethodId
                );

            // Filtered by property only, so a question counts as used if any form section question
            // of the same property carries its id.
            var formSectionQuestionQuery = _formSectionQuestionReadRepo
                .GetAll()
                .Where(x => x.PropertyId == query.PropertyId);

            // Alternate text is shown only when the caller asks for it and the cluster preference
            // also allows it.
            var isUseAlternateNames = query.DisplayAlternateNames && getClusterResult.Value.UseAlternateNames;

            // A blank alternate text falls back to the main text, and sorting uses the displayed
            // text, so the order follows alternate names whenever they are shown.
            var list = questions.Select(question => new Data
            {
                QuestionId = question.QuestionId,
                QuestionText = isUseAlternateNames && !String.IsNullOrWhiteSpace(question.QuestionTextAlternate) ? question.QuestionTextAlternate : question.QuestionText,
                IsUsed = formSectionQuestionQuery.Any(x => x.QuestionId == question.QuestionId)
            })
            .OrderBy(p => p.QuestionText)
            .ToList();


            // The search runs on the already built list against the displayed text, ignoring case;
            // for example "age" keeps "Page count". A blank or whitespace search keeps every
            // question.
            if (!String.IsNullOrWhiteSpace(query.Search))
                list = list
                    .Where(d => d.QuestionText.Contains(query.Search, StringComparison.OrdinalIgnoreCase))
                    .ToList();

            return Task.FromResult<Result<List<Data>, Error>>(list);
        }
    }
}
