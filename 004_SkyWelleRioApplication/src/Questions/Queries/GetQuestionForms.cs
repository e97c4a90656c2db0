/*
 * Finds the forms of a property that contain a given question and returns each form's id and
 * display name, sorted by name. The handler first loads the cluster preferences and stops with
 * their error if that fails. It then checks that the question exists and returns a not-found error
 * if it does not. Next it joins the question's form-section-question rows with the property's
 * forms. The alternate form name is used only when both the query and the cluster preference ask
 * for it. The work runs synchronously, and the result is wrapped in an already completed task.
 */
using MediatR;

using CSharpFunctionalExtensions;

using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Questions.Contracts;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Questions;
using Sky.WelleRio.Domain.Questions.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Questions.Queries;

public static class GetQuestionForms
{
    /// <summary>
    /// The private constructor means callers build queries only through Create.
    /// </summary>
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        private Query(Id propertyId, Id questionId, bool displayAlternateNames)
        {
            PropertyId = propertyId;
            QuestionId = questionId;
            DisplayAlternateNames = displayAlternateNames;
        }
        public Id PropertyId { get; set; } = null!;
        public Id QuestionId { get; set; } = null!;
        public bool DisplayAlternateNames { get; set; }

        public static Query Create(Id propertyId, Id questionId, bool displayAlternateNames) => new(propertyId, questionId, displayAlternateNames);
    }

    public class Data
    {
        public required Id FormId { get; set; } = null!;
        public string? FormName { get; set; } = null;

        /// <summary>
        /// The form id is converted with Id's explicit int conversion to fit the contract DTO.
        /// </summary>
        public FormBasicDetailsDTO ToFormBasicDetailsDTO()
        {
            return new FormBasicDetailsDTO
            {
                FormId = (int)FormId,
                FormName = FormName
            };
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>,
        Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<FormSectionQuestion> _formSectionQuestionReadRepo;
        private readonly IReadOnlyRepository<Form> _formReadRepo;
        private readonly IReadOnlyRepository<Question> _questionReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<FormSectionQuestion> formSectionQuestionReadRepo, IReadOnlyRepository<Form> formReadRepo, IReadOnlyRepository<Question> questionReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _formReadRepo = formReadRepo;
            _formSectionQuestionReadRepo = formSectionQuestionReadRepo;
            _questionReadRepo = questionReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            var clusterPreference = _getClusterPreferences.GetData();

            // A preference failure is passed back unchanged before any repository is queried.
            if (clusterPreference.IsFailure) return Task.FromResult<Result<List<Data>, Error>>(clusterPreference.Error);

            // Check if the question exists
            var questionExists = _questionReadRepo.Find(new QuestionPKSpecification(query.PropertyId, query.QuestionId)).TryFirst();

            // The not-found identifier joins the property id and the question id with " - ".
            if (questionExists.HasNoValue)
            {
                return Task.FromResult<Result<List<Data>, Error>>(
                    Error.NotFound(typeof(Question).Name, nameof(Question),
                        $"{query.PropertyId} - {query.QuestionId}"));
            }

            // Both sequences stay deferred until the join is materialised by ToList.
            var sectionQuestions = _formSectionQuestionReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId && x.QuestionId == query.QuestionId);

            var forms = _formReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId);

            // Both flags must be true. For example, a request asking for alternate names still
            // gets primary names when the cluster preference is off.
            var isUseAlternateNames = query.DisplayAlternateNames && clusterPreference.Value.UseAlternateNames;

            // Rows match on the composite key of property id and form id. Each matching
            // section-question row produces one entry, so a form holding the question in several
            // sections appears several times. A blank or whitespace alternate name falls back to
            // the primary name.
            var data = sectionQuestions
                .Join(forms, formSectionQuestion => new { formSectionQuestion.PropertyId, formSectionQuestion.FormId }, form => new { form.PropertyId, form.FormId }, (formSectionQuestion, form) => new Data
                {
                    FormId = formSectionQuestion.FormId,
                    FormName = isUseAlternateNames && !string.IsNullOrWhiteSpace(form.FormNameAlternate)
                        ? form.FormNameAlternate
                        : form.FormName
                }).OrderBy(p => p.FormName).ToList();

            // The list converts implicitly into a successful Result.
            return Task.FromResult<Result<List<Data>, Error>>(data);
        }
    }
}
