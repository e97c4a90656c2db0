namespace Sky.WelleRio.Application.Appraisals.Queries;

using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Common;
using Sky.WelleRio.Application.Identity.Queries.Common;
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
using Microsoft.Extensions.Localization;

/// <summary>
/// Groups the query, its result row and its handler for listing the tasks waiting on one user.
/// </summary>
public class GetMyAppraisalTasks
{
    /// <summary>
    /// The query's result is a Result, so callers get either the list of task rows or an Error
    /// instead of an exception.
    /// </summary>
    public sealed class Query : Sky.NetCore.Model.Interfaces.IQuery<Result<List<Data>, Error>>
    {
        public Id UserId { get; private set; }
        public bool DisplayAlternateNames { get; private set; }
        public string? Search { get; private set; }
        public TaskState? TaskState { get; private set; } 

        /// <summary>
        /// The constructor is private so instances come only through Create, and the setters are
        /// private so a query cannot change after it is built.
        /// </summary>
        private Query(Id userId, bool displayAlternateNames, TaskState? taskState, string? search)
        {
            UserId = userId;
            DisplayAlternateNames = displayAlternateNames;
            TaskState = taskState;
            Search = search;
        }

        /// <summary>
        /// TaskState and Search default to null, so a caller that passes only the user and the name
        /// flag gets a query with neither set.
        /// </summary>
        public static Query Create(Id userId, bool displayAlternateNames, TaskState? taskState = null, string? search = null)
        {
            return new Query(userId, displayAlternateNames,taskState, search);
        }

    }

    /// <summary>
    /// One row per pending appraisal task, holding the property, request, employee and progress
    /// fields the task list shows.
    /// </summary>
    public sealed class Data
    {
        public int PropertyId { get; set; }
        public string? PropertyName { get; set; } = null;
        public string? PropertySymbol { get; set; } = null;
        public int AppraisalId { get; set; }
        public string? RequestReason { get; set; } = null;
        public DateOnly DueDate { get; set; }
        public string? EmployeeNumber { get; set; } = null;
        public string? EmployeeName { get; set; } = null;
        public string? EmployeePositionName { get; set; } = null;
        public string? EmployeePhotoKey { get; set; }
        /// <summary>
        /// QuestionsCount and AnsweredQuestionsCount travel as separate counts, so the percentage
        /// is left to whoever reads the row.
        /// </summary>
        public int QuestionsCount { get; set; }
        public int AnsweredQuestionsCount { get; set; }
        public List<AppraisalAction>? VisibleActions { get; set; } = null;
        public AppraisalTypes AppraisalType { get; set; }

        /// <summary>
        /// Copies every field one to one into the outward contract. A property added to either
        /// class must be added here too, or it arrives at its default.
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
    /// Receives the query wrapped in a QueryEnvelope and answers with the same Result type the
    /// query declares.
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
        /// Reads cluster preferences, while the eight repositories only read.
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
            // The indicator answer repository is assigned before the question answer repository.
            // The order has no effect, because each field takes its own parameter.
            _appraisalIndicatorAnswersReadRepo = appraisalIndicatorAnswersReadRepo;
            _appraisalQuestionAnswersReadRepo = appraisalQuestionAnswersReadRepo;
            _employeeReadRepo= employeeReadRepo;
            _formReadRepo= formReadRepo;
            _positionReadRepo = positionReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }
    }
}
