/*
 * Reassigns an appraisal to another employee after a chain of lookups and checks, stopping at the
 * first one that fails with a not-found or domain error. The handler loads the appraisal, then its
 * request, its form and the target employee. Only the user who made the request may reassign. Self
 * appraisals are refused, and the new employee must be current and must not be the appraisee. The
 * appraisal's state object carries out the reassignment, and the handler returns true once it
 * succeeds.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Appraisals.Commands;

public static class ReassignAppraisal
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(Id propertyId, Id appraisalId, Id employeePropertyId,
            string employeeNumber, Id loggedInUserId)
        {
            PropertyId = propertyId;
            AppraisalId = appraisalId;
            EmployeePropertyId = employeePropertyId;
            EmployeeNumber = employeeNumber;
            LoggedInUserId = loggedInUserId;
        }

        public Id PropertyId { get; private set; }
        public Id AppraisalId { get; private set; }
        public Id EmployeePropertyId { get; private set; }
        public string EmployeeNumber { get; private set; }
        public Id LoggedInUserId { get; private set; }

        /// <summary>
        /// The constructor is private, so this factory is the only way to build a command; it
        /// passes every argument through unchanged.
        /// </summary>
        public static Command Create(Id propertyId, Id appraisalId, Id employeePropertyId,
            string employeeNumber, Id loggedInUserId)
        {
            return new Command(propertyId, appraisalId, employeePropertyId, employeeNumber,
                loggedInUserId);
        }
    }

    public sealed class Handler :
        IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<Appraisal> _appraisalRepo;
        private readonly IReadOnlyRepository<AppraisalRequest> _requestRepo;
        private readonly IReadOnlyRepository<Employee> _employeesRepo;
        private readonly IReadOnlyRepository<Form> _formsRepo;

        public Handler(IRepository<Appraisal> appraisalRepo,
            IReadOnlyRepository<AppraisalRequest> requestRepo,
            IReadOnlyRepository<Employee> employeesRepo, IReadOnlyRepository<Form> formsRepo)
        {
            _appraisalRepo = appraisalRepo;
            _requestRepo = requestRepo;
            _employeesRepo = employeesRepo;
            _formsRepo = formsRepo;
        }

        public async Task<Result<bool, Error>> Handle(CommandEnvelope<Command,
            Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;
            // The appraisal is found by its composite key of property id and appraisal id.
            // TryFirst gives an empty Maybe when nothing matches, which becomes a NotFound
            // carrying both ids.
            var appraisalResult = _appraisalRepo.Find(
                new AppraisalPKSpecificationWithIndicatorAnswers(
                    propertyId: command.PropertyId, appraisalId: command.AppraisalId)).TryFirst();
            if (appraisalResult.HasNoValue)
                return Error.NotFound(source: "Appraisal", entityName: "Appraisal",
                    id: $"{command.PropertyId}-{command.AppraisalId}");

            // The request is matched on the loaded appraisal's property and request ids, not on
            // values from the command.
            var requestResult = _requestRepo.GetAll().
                Where(r => r.PropertyId == appraisalResult.Value.PropertyId &&
                    r.RequestId == appraisalResult.Value.RequestId).TryFirst();
            if (requestResult.HasNoValue)
                return Error.NotFound(source: "AppraisalRequest",
                    entityName: "AppraisalRequest",
                    id: $"{appraisalResult.Value.PropertyId}-{appraisalResult.Value.RequestId}");

            // A valid request made by a different user is rejected, so only its original requester
            // can move the appraisal.
            if (command.LoggedInUserId != requestResult.Value.RequestedByUserId)
                return Appraisal.AppraisalRequestedByAnotherRequester();

            var formResult = _formsRepo.GetAll().
                Where(f => f.PropertyId == appraisalResult.Value.PropertyId &&
                    f.FormId == appraisalResult.Value.FormId).TryFirst();
            if (formResult.HasNoValue)
                return Error.NotFound(source: "Form", entityName: "Form",
                    id: $"{appraisalResult.Value.PropertyId}-{appraisalResult.Value.FormId}");

            // The form's appraisal type decides whether reassignment is allowed at all; forms of
            // the self type are refused.
            if (formResult.Value.AppraisalTypeId == (Id)AppraisalType.Self)
                return Appraisal.SelfAppraisalCannotBeReassign();

            // The target employee is keyed by the command's employee property id and number, which
            // can differ from the appraisal's own property.
            var employeeResult = _employeesRepo.GetAll().
                Where(e => e.PropertyId == command.EmployeePropertyId &&
                    e.EmployeeNumber == command.EmployeeNumber).TryFirst();
            if (employeeResult.HasNoValue)
                return Error.NotFound(source: "Employee", entityName: "Employee",
                    id: $"{command.EmployeePropertyId}-{command.EmployeeNumber}");
            if (employeeResult.Value.EmployeeStateId != (Id)EmployeeState.Current)
                return Appraisal.EmployeeNotCurrentEmployee(employeeResult.Value.EmployeeNumber);

            // The appraisee is identified by property id plus employee number, and both must match
            // to reject. For example, the same employee number in another property passes this
            // check.
            if (appraisalResult.Value.PropertyId == command.EmployeePropertyId &&
                appraisalResult.Value.EmployeeNumber == command.EmployeeNumber)
                return Appraisal.AppraiserEmployeeNumberCannotBeSameAsAppraisee();

            var appraisalState = appraisalResult.Value.GetAppraisalState();
            // The state taken from the appraisal decides whether reassignment fits its current
            // stage. It receives the employee's user id, not the employee number.
            var reassignResult = appraisalState.Reassign(appraisalResult.Value,
                employeeResult.Value.UserId);
            if (reassignResult.IsFailure)
                return reassignResult.Error;

            return true;
        }
    }
}
