/*
 * Looks up a user by login id, ignoring surrounding whitespace and letter case, and returns only
 * its id and stored login id. Callers build a Query through Create, and the dispatcher passes it
 * to Handler wrapped in a QueryEnvelope. Handler left-joins the matching user with its employee
 * record so the employee's state can be checked. A missing user and an employee-type user whose
 * state is not current both produce the same NotFound error, so callers cannot tell the two apart.
 */
using Sky.WelleRio.Domain.Employees;
using Sky.NetCore.Exception;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Users.Queries;

//The following query is not intended to be fully secured
//it just checks whether the login id exists.
public static class GetUserByLoginId
{
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        /// <summary>
        /// Private, so instances come only from Create.
        /// </summary>
        private Query(string userName)
        {
            LoginId = userName;
        }
        public string LoginId { get; set; } = null!;
        public static Query Create(string loginId)
        {
            return new Query(loginId);
        }
    }

    public sealed class Data
    {
        public int UserId { get; set; }
        public string LoginId { get; set; } = null!;
    }

    public sealed class Handler(IReadOnlyRepository<User> userReadRepo,
        IReadOnlyRepository<Employee> employeeReadRepo) : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private IReadOnlyRepository<User> _userReadRepo = userReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo = employeeReadRepo;

        /// <summary>
        /// Runs synchronously and wraps the outcome in a completed task, and the cancellation token
        /// is never read.
        /// </summary>
        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            // Both sides are trimmed and lowercased, so a stored "  Alice " matches a requested
            // "alice".
            var maybeUserQuery = _userReadRepo
                .GetAll()
                .Where(x => x.LoginId.Trim().ToLower() == query.LoginId.Trim().ToLower());

            var maybeEmployeeQuery = _employeeReadRepo.GetAll();
            // GroupJoin followed by SelectMany over DefaultIfEmpty forms a left join, so a user
            // with no employee row still yields one row. TryFirst returns the first row as a
            // Maybe, and only that row counts when several match.
            var maybeUser = maybeUserQuery.GroupJoin(maybeEmployeeQuery,
                user => user.UserId, employee => employee.UserId, (user, employeeGroup) => new { user, employeeGroup })
                .SelectMany(x => x.employeeGroup.DefaultIfEmpty(), (h, employee) =>
                    new
                    {
                        h.user.UserId,
                        h.user.LoginId,
                        h.user.UserName,
                        h.user.UserTypeId,
                        employee.EmployeeShortName,
                        employee.EmployeeShortNameAlternate,
                        employee.PropertyId,
                        employee.EmployeeStateId
                    }).TryFirst();

            // Users of any other type pass whatever the employee columns hold, and only
            // employee-type users must be in the Current state.
            if (maybeUser.HasNoValue || (
                maybeUser.Value.UserTypeId == UserType.Employee &&
                    maybeUser.Value.EmployeeStateId != EmployeeState.Current))
            {
                var error = Error.NotFound(nameof(query.LoginId), "LoginId");
                return Task.FromResult(Result.Failure<Data, Error>(error));
            }

            // Returns the login id as stored, not the trimmed, lowercased form used for matching.
            var data = new Data()
            {
                UserId = (int)maybeUser.Value.UserId,
                LoginId = maybeUser.Value.LoginId,
            };

            return Task.FromResult(Result.Success<Data, Error>(data));
        }
    }
}
