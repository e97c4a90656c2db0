/*
 * Counts, for one user, the assigned appraisals in which that user is the appraiser: how many are
 * past their due date and how many have no answers yet. Query.Create builds the request and the
 * handler runs it. The handler joins assigned appraisals to their requests on property and request
 * id, filters by appraiser, loads the rows into memory and computes both counts there. Data
 * carries the two numbers back and maps them to the dashboard DTO.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Sky.WelleRio.Application.Dashboard.Contracts;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;


namespace Sky.WelleRio.Application.Dashboard.Queries;

public class GetMyAppraisalsStatistics
{
    /// <summary>
    /// The constructor is private, so callers must build the query through Create.
    /// </summary>
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        private Query(Id userId,
                      bool displayAlternateNames)
        {
            UserId = userId;
            DisplayAlternateNames = displayAlternateNames;
        }


        public Id UserId { get; private set; }
        public bool DisplayAlternateNames { get; private set; } 


        public static Query Create(Id userId,
                                   bool displayAlternateNames)
        {
            return new Query(userId,
                             displayAlternateNames);
        }
    }

    public sealed class Data
    {
        public int OverDueTasksCount { get; set; }

        public int NewTasksCount { get; set; }

        /// <summary>
        /// The DTO spells the overdue property as OverdueTasksCount, while this class uses
        /// OverDueTasksCount.
        /// </summary>
        public MyAppraisalStatisticsDTO ToMyAppraisalStatisticsDTO()
        {
            return new MyAppraisalStatisticsDTO
            {
                OverdueTasksCount = OverDueTasksCount,
                NewTasksCount = NewTasksCount
            };
        }
    }

    /// <summary>
    /// Receives the query wrapped in a QueryEnvelope and returns a Result that always holds Data
    /// here, never an Error.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;

        public Handler(IReadOnlyRepository<Appraisal> appraisalReadRepo,
                       IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo, 
            IReadOnlyRepository<Employee> employeeReadRepo)
        {
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalRequestReadRepo = appraisalRequestReadRepo;
            _employeeReadRepo = employeeReadRepo;
        }

        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var employeeId = request.Query.UserId;
            // Local server time, cut to a date. The overdue check compares against this, so the
            // count depends on the machine's time zone.
            var currentDate = DateOnly.FromDateTime(DateTime.Now);

            var appraisalRequestsQueryable = _appraisalRequestReadRepo.GetAll();
            var appraisalsQueryable = _appraisalReadRepo.GetAll()
                .Include("AppraisalSections.AppraisalIndicatorAnswers").Include("AppraisalSections.AppraisalQuestionAnswers");
            var employeesQueryable = _employeeReadRepo.GetAll();

            // Only appraisals in the Assigned state are counted. Completed or other states never
            // reach either count.
            var assignedAppraisalsQueryable = appraisalsQueryable
                                              .Where(a => a.StateId == AppraisalState.Assigned.StateId);


            // An inner join on property and request id. An appraisal with no matching request
            // drops out, and an appraisal matching two request rows would appear twice and be
            // counted twice.
            var joinedQueryable = assignedAppraisalsQueryable.Join(appraisalRequestsQueryable,
                                                                   appraisal => new
                                                                   {
                                                                       appraisal.PropertyId,
                                                                       appraisal.RequestId
                                                                   },
                                                                   appraisalRequest => new
                                                                   {
                                                                       appraisalRequest.PropertyId,
                                                                       appraisalRequest.RequestId
                                                                   },
                                                                   (appraisal, appraisalRequest) => new
                                                                                                    {
                                                                                                        appraisal,
                                                                                                        appraisalRequest
                                                                                                    });

            // UserId is compared with the appraiser's id, so the counts cover appraisals this user
            // must carry out.
            var filteredByUserAppraisalQueryable = joinedQueryable
                .Where(x => x.appraisal.StateId == AppraisalState.Assigned.StateId && x.appraisal.AppraiserUserId == employeeId);

            // ToList runs the query. Both counts below work on the loaded list in memory, with the
            // sections and their answers included above for the not-started check.
            var appraisalsListWithSummaryStatus = filteredByUserAppraisalQueryable
                .Select(x => new { x.appraisal })
                .ToList();


            // The comparison is strict. With today being the 10th, a due date of the 9th counts as
            // overdue and the 10th does not.
            var overdueTasksCount = appraisalsListWithSummaryStatus.Where(a => a.appraisal.DueDate < currentDate).Count();

            // An appraisal is new when every section has zero answered items. An indicator counts
            // as answered if it has a score or is marked NA, and a question counts if its essay is
            // not blank or it is marked NA. One scored indicator in any section makes it not new,
            // and an appraisal with no sections counts as new because All is true on an empty set.
            var newTasksCount = appraisalsListWithSummaryStatus.Count(ae => ae.appraisal.AppraisalSections.All(s => s.AppraisalIndicatorAnswers.Count(ind => ind.Score != null || ind.IsNA) + s.AppraisalQuestionAnswers.Count(q => !String.IsNullOrWhiteSpace(q.EssayAnswer) || q.IsNA) == 0));

            var data = new Data
            {
                OverDueTasksCount = overdueTasksCount,
                NewTasksCount = newTasksCount
            };

            // All work above is synchronous, so the result is returned as an already completed
            // task.
            return Task.FromResult((Result<Data, Error>)data);
        }
    }
}
