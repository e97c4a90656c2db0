/*
 * Cancels the remaining appraisals of an appraisal request, found by property id and request id,
 * for the logged-in user. A caller builds the Command through Create, and the Handler receives it
 * wrapped in a CommandEnvelope. The Handler loads the request, checks that the logged-in user made
 * it, and hands the cancellation to the domain object. Each failure comes back as an Error inside
 * the Result rather than as an exception, and success yields true.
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
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Appraisals.Commands;

public static class CancelAppraisalRequest
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {


        /// <summary>
        /// Private, so Create is the only way to build a command; the private setters mean the
        /// values are not changed from outside.
        /// </summary>
        private Command(Id propertyId, Id requestId, Id loggedInUserId)
        {
            this.PropertyId = propertyId;
            this.RequestId = requestId;
            this.LoggedInUserId = loggedInUserId;
        }

        public Id PropertyId { get; private set; }

        public Id RequestId { get; private set; }

        public Id LoggedInUserId { get; private set; }

        public static Command Create(Id propertyId, Id requestId, Id loggedInUserId)
        {
            return new Command(propertyId, requestId, loggedInUserId);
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
            var requestCommand = request.Command;

            // Looks up the request by the pair of property id and request id; TryFirst turns the
            // first match, if any, into a Maybe.
            var existingAppraisalRequest = _appraisalRequestRepo.Find(new AppraisalRequestPKSpecificationWithAppraisalSections(requestCommand.PropertyId, requestCommand.RequestId)).TryFirst();
            if (existingAppraisalRequest.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound(nameof(AppraisalRequest), nameof(AppraisalRequest), $"{requestCommand.PropertyId}-{requestCommand.RequestId}"));

            var requestedByUserId = existingAppraisalRequest.Value.RequestedByUserId;

            // Only the user who made the request may cancel it; anyone else gets a domain error
            // before any cancellation is attempted.
            if (requestedByUserId != requestCommand.LoggedInUserId)
                return Task.FromResult<Result<bool, Error>>(Appraisal.AppraisalRequestedByAnotherRequester());

            // The domain object decides what remains to cancel and receives the logged-in user's
            // id; its failure is passed back unchanged.
            var cancellationConfirmationResult = existingAppraisalRequest.Value.CancelRemainingAppraisals(requestCommand.LoggedInUserId);

            if (cancellationConfirmationResult.IsFailure)
            {
                return Task.FromResult<Result<bool, Error>>(cancellationConfirmationResult.Error);
            }

            // The work runs synchronously, so each outcome is wrapped in a completed task; true
            // and Error both convert implicitly to the Result.
            return Task.FromResult<Result<bool, Error>>(true);
        }
    }
}
