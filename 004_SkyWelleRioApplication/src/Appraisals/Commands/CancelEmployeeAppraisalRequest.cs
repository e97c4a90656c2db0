/*
 * Cancels one employee's appraisal, chosen by employee number, within an appraisal request that is
 * found by property id and request id. The Handler receives the Command wrapped in a
 * CommandEnvelope and runs its checks in a fixed order: the request must exist, the logged-in user
 * must have an employee record, and that user must be the one who made the request. Only after all
 * three checks pass does it call the domain object's Cancel. Each failure is returned as an Error
 * in the Result, and success yields true.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Appraisals.Commands;

public static class CancelEmployeeAppraisalRequest
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {


        /// <summary>
        /// Private, so Create is the only way to build a command. The employee number is passed on
        /// to the domain as given, with no check here.
        /// </summary>
        private Command(Id propertyId, Id requestId, Id loggedInUserId, string employeeNumber)
        {
            this.PropertyId = propertyId;
            this.RequestId = requestId;
            this.LoggedInUserId = loggedInUserId;
            this.EmployeeNumber = employeeNumber;
        }

        public Id PropertyId { get; private set; }

        public Id RequestId { get; private set; }

        public Id LoggedInUserId { get; private set; }

        public string EmployeeNumber { get; private set; }

        public static Command Create(Id propertyId, Id requestId, Id loggedInUserId, string employeeNumber)
        {
            return new Command(propertyId, requestId, loggedInUserId, employeeNumber);
        }
    }

    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<AppraisalRequest> _appraisalRequestRepo;
        private readonly IReadOnlyRepository<Employee> _employeesRepo;
        public Handler(IRepository<AppraisalRequest> appraisalRequestRepo, IReadOnlyRepository<Employee> employeesRepo)
        {
            _appraisalRequestRepo = appraisalRequestRepo;
            _employeesRepo = employeesRepo;
        }

        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // Finds the request by property id and request id and keeps the first match as a
            // Maybe.
            var existingAppraisalRequest = _appraisalRequestRepo.Find(new AppraisalRequestPKSpecificationWithAppraisalSections(command.PropertyId, command.RequestId)).TryFirst();
            if (existingAppraisalRequest.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound(nameof(AppraisalRequest), nameof(AppraisalRequest), $"{command.PropertyId}-{command.RequestId}"));


            // Keeps the first employee whose UserId matches the logged-in user; only whether such
            // a record exists matters here.
            var currentUser = _employeesRepo.GetAll().Where(e => e.UserId == command.LoggedInUserId).TryFirst();
            if (currentUser.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound(nameof(Employee), nameof(Employee), $"{command.PropertyId}-{command.LoggedInUserId}"));

            var requestedByUserId = existingAppraisalRequest.Value.RequestedByUserId;

            // This check runs after the employee check. So a user who made the request but has no
            // employee record gets the Employee not-found error, not this one.
            if (requestedByUserId != command.LoggedInUserId)
                return Task.FromResult<Result<bool, Error>>(Appraisal.AppraisalRequestedByAnotherRequester());

            // Cancel targets the appraisal for the given employee number within the loaded
            // request; any failure it reports is returned as is.
            var confirmationResult = existingAppraisalRequest.Value.Cancel(command.EmployeeNumber, command.LoggedInUserId);

            if (confirmationResult.IsFailure)
            {
                return Task.FromResult<Result<bool, Error>>(confirmationResult.Error);
            }

            // Reached only when every check and the cancellation succeed.
            return Task.FromResult<Result<bool, Error>>(true);
        }
    }
}
