/*
 * Builds the list of appraisal tasks waiting on one appraiser user, with display names, answer
 * progress and the actions offered for each. Callers make a Query through Create and dispatch it
 * in a QueryEnvelope. Handler reads cluster preferences first, then loads the user's Assigned or
 * Returned appraisals, then batch-loads the related properties, requests, answers, employees,
 * forms and positions by the collected ids. Each appraisal is joined in memory to those lists to
 * form one Data row, and the rows are filtered by the search text and sorted by due date.
 * Data.ToAppraisalTasksDTO maps a row to the MyAppraisalTaskDTO contract.
 */
namespace Sky.WelleRio.Application.Appraisals.Queries;

using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Resources;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Form = Sky.WelleRio.Domain.Forms.Form;
using AppraisalState = Sky.WelleRio.Domain.Appraisals.AppraisalState;

public class GetMyAppraisalTasks
{
    /// <summary>
    /// The constructor is private and every property has a private setter, so the values are fixed
    /// once Create returns.
    /// </summary>
    public sealed class Query : Sky.NetCore.Model.Interfaces.IQuery<Result<List<Data>, Error>>
    {
        /// <summary>
        /// Matched against each appraisal's AppraiserUserId.
        /// </summary>
        public Id UserId { get; private set; }
        /// <summary>
        /// Alternate names are used only when this flag and the cluster's UseAlternateNames
        /// preference are both true.
        /// </summary>
        public bool DisplayAlternateNames { get; private set; }
        public string? Search { get; private set; }
        /// <summary>
        /// Only Overdue changes the result; null or any other state returns every Assigned or
        /// Returned task.
        /// </summary>
        public TaskState? TaskState { get; private set; } 

        private Query(Id userId, bool displayAlternateNames, TaskState? taskState, string? search)
        {
            UserId = userId;
            DisplayAlternateNames = displayAlternateNames;
            TaskState = taskState;
            Search = search;
        }

        /// <summary>
        /// taskState and search default to null, which means no overdue filter and no search
        /// filter.
        /// </summary>
        public static Query Create(Id userId, bool displayAlternateNames, TaskState? taskState = null, string? search = null)
        {
            return new Query(userId, displayAlternateNames,taskState, search);
        }

    }

    /// <summary>
    /// One task row, filled by Handler and mapped outward by ToAppraisalTasksDTO.
    /// </summary>
    public sealed class Data
    {
        public int PropertyId { get; set; }
        public string? PropertyName { get; set; } = null;
        public string? PropertySymbol { get; set; } = null;
        public int AppraisalId { get; set; }
        public string? RequestReason { get; set; } = null;
        /// <summary>
        /// Drives both the overdue filter and the final sort order.
        /// </summary>
        public DateOnly DueDate { get; set; }
        public string? EmployeeNumber { get; set; } = null;
        public string? EmployeeName { get; set; } = null;
        public string? EmployeePositionName { get; set; } = null;
        public string? EmployeePhotoKey { get; set; }
        /// <summary>
        /// Counts every essay answer row and every indicator answer row of the appraisal.
        /// </summary>
        public int QuestionsCount { get; set; }
        public int AnsweredQuestionsCount { get; set; }
        /// <summary>
        /// Handler always sets two entries here: View, then one of Start, Continue or Submit.
        /// </summary>
        public List<AppraisalAction>? VisibleActions { get; set; } = null;
        public AppraisalTypes AppraisalType { get; set; }

        /// <summary>
        /// Copies each field one to one; VisibleActions is assigned by reference, so the DTO and
        /// this row share one list.
        /// </summary>
        public MyAppraisalTaskDTO ToAppraisalTasksDTO()
        {
            return new MyAppraisalTaskDTO()
            {
                PropertyId = this.PropertyId,
                PropertyName = this.PropertyName,
                PropertySymbol = this.PropertySymbol,
                AppraisalId = this.AppraisalId,
                RequestReason = this.RequestReason,
                DueDate = this.DueDate,
                EmployeeNumber = this.EmployeeNumber,
                EmployeeName = this.EmployeeName,
                EmployeePositionName = this.EmployeePositionName,
                EmployeePhotoKey = this.EmployeePhotoKey,
                QuestionsCount = this.QuestionsCount,
                AnsweredQuestionsCount = this.AnsweredQuestionsCount,
                VisibleActions = this.VisibleActions,
                AppraisalType=this.AppraisalType
            };
        }
    }


    /// <summary>
    /// Runs synchronously, only reads through the repositories and returns an already completed
    /// task.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
        private readonly IReadOnlyRepository<AppraisalQuestionAnswer> _appraisalQuestionAnswersReadRepo;
        private readonly IReadOnlyRepository<AppraisalIndicatorAnswer> _appraisalIndicatorAnswersReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Form> _formReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        /// <summary>
        /// Supplies the cluster preference that decides, together with the query flag, whether
        /// alternate names are shown.
        /// </summary>
        private readonly GetClusterPreferences _getClusterPreferences;


        public Handler(IReadOnlyRepository<Property> propertyReadRepo,
                        IReadOnlyRepository<Appraisal> appraisalReadRepo,
                        IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo,
                        IReadOnlyRepository<AppraisalQuestionAnswer> appraisalQuestionAnswersReadRepo,
                        IReadOnlyRepository<AppraisalIndicatorAnswer> appraisalIndicatorAnswersReadRepo,
                        IReadOnlyRepository<Employee> employeeReadRepo,
                        IReadOnlyRepository<Form> formReadRepo,
                        IReadOnlyRepository<Position> positionReadRepo,
                        GetClusterPreferences getClusterPreferences)
        {
            _propertyReadRepo = propertyReadRepo;
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalRequestReadRepo = appraisalRequestReadRepo;
            _appraisalIndicatorAnswersReadRepo = appraisalIndicatorAnswersReadRepo;
            _appraisalQuestionAnswersReadRepo = appraisalQuestionAnswersReadRepo;
            _employeeReadRepo= employeeReadRepo;
            _formReadRepo= formReadRepo;
            _positionReadRepo = positionReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // Preferences are read first, and a failure is returned as the result's error before
            // any repository is queried.
            var clusterPreferencesResult = _getClusterPreferences.GetData();
            if (clusterPreferencesResult.IsFailure)
                return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);
            var useAlt = query.DisplayAlternateNames && clusterPreferencesResult.Value.UseAlternateNames;

            // A task is an appraisal assigned to the user that is waiting on them: Assigned, or
            // Returned to them. Overdue keeps only those past their due date.
            var today = DateOnly.FromDateTime(DateTime.Today);
            // The user and state filter is applied to GetAll before the first ToList, and the
            // overdue filter then runs on the loaded list. The test is strictly earlier than
            // today's local date, so a task due today is dropped as not overdue and one due
            // yesterday is kept.
            var appraisals = _appraisalReadRepo.GetAll()
                .Where(a => a.AppraiserUserId == query.UserId
                    && (a.StateId == AppraisalState.Assigned.StateId || a.StateId == AppraisalState.Returned.StateId))
                .ToList()
                .Where(a => query.TaskState != Contracts.TaskState.Overdue || a.DueDate < today)
                .ToList();
            // These id lists narrow each later lookup to rows the selected appraisals can refer
            // to. When no appraisal matches, every lookup and the final result are empty.
            var appraisalIds = appraisals.Select(a => a.AppraisalId).ToList();
            var propertyIds = appraisals.Select(a => a.PropertyId).Distinct().ToList();
            var requestIds = appraisals.Select(a => a.RequestId).Distinct().ToList();

            var properties = _propertyReadRepo.GetAll().Where(p => propertyIds.Contains(p.PropertyId)).ToList();
            var requests = _appraisalRequestReadRepo.GetAll().Where(r => requestIds.Contains(r.RequestId)).ToList();
            var questionAnswers = _appraisalQuestionAnswersReadRepo.GetAll().Where(q => appraisalIds.Contains(q.AppraisalId)).ToList();
            var indicatorAnswers = _appraisalIndicatorAnswersReadRepo.GetAll().Where(i => appraisalIds.Contains(i.AppraisalId)).ToList();
            // Employees, forms and positions are loaded for whole properties, and each is matched
            // to its appraisal in the projection below.
            var employees = _employeeReadRepo.GetAll().Where(e => propertyIds.Contains(e.PropertyId)).ToList();
            var forms = _formReadRepo.GetAll().Where(f => propertyIds.Contains(f.PropertyId)).ToList();
            var positions = _positionReadRepo.GetAll().Where(p => propertyIds.Contains(p.PropertyId)).ToList();

            // Each appraisal becomes one Data row. A row is kept when Search is blank, or when
            // Search appears, ignoring case, in the employee name, employee number or request
            // reason. A null name or reason counts as no match. The kept rows are sorted by
            // DueDate, earliest first.
            var data = appraisals.Select(a =>
            {
                // First needs the appraisal's property among those loaded; if none matches, the
                // whole query throws instead of returning an error result.
                var property = properties.First(p => p.PropertyId == a.PropertyId);
                // The employee is matched by property and employee number. When none is found, the
                // row keeps EmployeeNumber but its name, photo key and position are null.
                var employee = employees.FirstOrDefault(e => e.PropertyId == a.PropertyId && e.EmployeeNumber == a.EmployeeNumber);
                // The position lookup needs the employee's PositionId, so it is skipped when no
                // employee was found.
                var position = employee == null ? null : positions.FirstOrDefault(p => p.PropertyId == employee.PropertyId && p.PositionId == employee.PositionId);
                // Answer rows are matched on PropertyId as well as AppraisalId.
                var questions = questionAnswers.Where(q => q.PropertyId == a.PropertyId && q.AppraisalId == a.AppraisalId).ToList();
                var indicators = indicatorAnswers.Where(i => i.PropertyId == a.PropertyId && i.AppraisalId == a.AppraisalId).ToList();
                // Example: 3 essay rows and 5 indicator rows give 8 questions. If 1 essay has text
                // and 2 indicators have a score, 3 are answered and the row offers Continue.
                var questionsCount = questions.Count + indicators.Count;
                // An essay counts as answered when its answer is not null or it is marked N/A. An
                // indicator counts when it has a Score, has a ScoreScaleId or is marked N/A.
                var answeredCount = questions.Count(q => q.EssayAnswer != null || q.IsNA) + indicators.Count(i => i.Score != null || i.ScoreScaleId != null || i.IsNA);
                // Names fall back to the primary value when alternates are off or the alternate is
                // blank. RequestReason stays null when no request matches. AppraisalType is cast
                // from the matching form's AppraisalTypeId, and that lookup uses First, so a
                // missing form throws.
                return new Data
                {
                    PropertyId = (int)a.PropertyId,
                    PropertyName = useAlt && !string.IsNullOrWhiteSpace(property.PropertyNameAlternate) ? property.PropertyNameAlternate : property.PropertyName,
                    PropertySymbol = property.PropertySymbol,
                    AppraisalId = (int)a.AppraisalId,
                    RequestReason = requests.FirstOrDefault(r => r.PropertyId == a.PropertyId && r.RequestId == a.RequestId)?.RequestReason,
                    DueDate = a.DueDate,
                    EmployeeNumber = a.EmployeeNumber,
                    EmployeeName = employee == null ? null : useAlt && !string.IsNullOrWhiteSpace(employee.DisplayNameAlternate) ? employee.DisplayNameAlternate : employee.DisplayName,
                    EmployeePositionName = position == null ? null : useAlt && !string.IsNullOrWhiteSpace(position.PositionNameAlternate) ? position.PositionNameAlternate : position.PositionName,
                    EmployeePhotoKey = employee?.PhotoKey,
                    QuestionsCount = questionsCount,
                    AnsweredQuestionsCount = answeredCount,
                    // Start before anything is answered, Continue part way, Submit once all are.
                    VisibleActions = [AppraisalAction.View, answeredCount == 0 ? AppraisalAction.Start : answeredCount < questionsCount ? AppraisalAction.Continue : AppraisalAction.Submit],
                    AppraisalType = (AppraisalTypes)(int)forms.First(f => f.PropertyId == a.PropertyId && f.FormId == a.FormId).AppraisalTypeId
                };
            })
            .Where(d => string.IsNullOrWhiteSpace(query.Search)
                || (d.EmployeeName?.Contains(query.Search, StringComparison.OrdinalIgnoreCase) ?? false)
                || d.EmployeeNumber.Contains(query.Search, StringComparison.OrdinalIgnoreCase)
                || (d.RequestReason?.Contains(query.Search, StringComparison.OrdinalIgnoreCase) ?? false))
            .OrderBy(d => d.DueDate)
            .ToList();

            // The list becomes a success Result through an implicit conversion.
            return Task.FromResult<Result<List<Data>, Error>>(data);
        }
    }
}
