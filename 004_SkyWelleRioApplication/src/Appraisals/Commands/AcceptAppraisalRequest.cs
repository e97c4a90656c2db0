/*
 * Accepts an appraisal request on behalf of the logged-in user. The handler loads the request by
 * its property and request ids, finds the caller's employee record in the same property, then
 * calls Review and then Accept on the loaded request, passing the caller's employee number to
 * both. A missing record or a failed domain step returns an Error result in place of true. The
 * work runs synchronously and its outcome is wrapped in an already completed task.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using MediatR;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Appraisals.Commands
{
    public static class AcceptAppraisalRequest
    {
        /// <summary>
        /// Holds the three ids the handler needs and cannot be changed after construction; the
        /// constructor is private, so callers build it through Create.
        /// </summary>
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            #region Constructor
            private Command(Id propertyId, Id requestId, Id loggedInUserId)
            {
                PropertyId = propertyId;
                RequestId = requestId;
                LoggedInUserId = loggedInUserId;
            }
            #endregion
            #region Properties
            public Id PropertyId { get; private set; }
            public Id RequestId { get; private set; }
            public Id LoggedInUserId { get; private set; }
            #endregion

            #region Methods
            public static Command Create(Id propertyId, Id requestId, Id loggedInUserId)
            {
                return new Command(propertyId, requestId, loggedInUserId);
            }
            #endregion
        }

        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            private readonly IRepository<AppraisalRequest> _appraisalRequestRepo;
            private readonly IReadOnlyRepository<Employee> _employeesRepo;

            public Handler(IRepository<AppraisalRequest> appraisalRequestRepo,
                           IReadOnlyRepository<Employee> employeesRepo)
            {
                _appraisalRequestRepo = appraisalRequestRepo;
                _employeesRepo = employeesRepo;
            }

            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {
                Command command = request.Command;

                // TryFirst gives an empty Maybe when nothing matches, so a missing request becomes
                // a NotFound error keyed by both ids, e.g. property 7 and request 42 give "7-42".
                Maybe<AppraisalRequest> appraisalRequestResult = _appraisalRequestRepo.Find(new AppraisalRequestPKSpecificationWithAppraisal(command.PropertyId, command.RequestId)).TryFirst();
                if (appraisalRequestResult.HasNoValue)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound(nameof(AppraisalRequest), nameof(AppraisalRequest), $"{command.PropertyId}-{command.RequestId}"));

                // The caller is matched by user id within the request's property only, so a user
                // whose employee records are all in other properties is reported as NotFound with
                // the key "{PropertyId}-{LoggedInUserId}".
                Maybe<Employee> employeeResult = _employeesRepo.GetAll().Where(e => e.PropertyId == command.PropertyId && e.UserId == command.LoggedInUserId).TryFirst();
                if (employeeResult.HasNoValue)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound(nameof(Employee), nameof(Employee), $"{command.PropertyId}-{command.LoggedInUserId}"));

                // Review must succeed before Accept is tried; if Review fails, its Error is
                // returned and Accept is never called. Both steps are given the employee number,
                // not the user id.
                var reviewResult = appraisalRequestResult.Value.Review(employeeResult.Value.EmployeeNumber);
                if (reviewResult.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(reviewResult.Error);

                var acceptResult = appraisalRequestResult.Value.Accept(employeeResult.Value.EmployeeNumber);
                if (acceptResult.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(acceptResult.Error);


                // Reached only when both the request and the employee were found and both Review
                // and Accept succeeded.
                return Task.FromResult<Result<bool, Error>>(true);
            }
        }
    }
}
