/*
 * Submits an appraisal by loading the property with its preferences, the appraisal with its
 * answers, the appraisal's form and the matching employee, and returns a NotFound error at the
 * first piece that is missing. It then checks that the caller is the assigned appraiser and asks
 * the appraisal's current state object to assess it. When the property auto-accepts, it also
 * reviews and accepts the parent request once all of that employee's appraisals are assessed.
 * Every exit wraps a synchronous result in a completed Task, and nothing in the method is awaited.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Forms.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Appraisals.Commands;

public static partial class SubmitAppraisal
{
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<Appraisal> _appraisalRepo;
        private readonly IRepository<AppraisalRequest> _appraisalrequestRepo;
        private readonly IReadOnlyRepository<Form> _fromReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;

        public Handler(IRepository<Appraisal> appraisalRepo,
            IRepository<AppraisalRequest> appraisalrequestRepo,
            IReadOnlyRepository<Form> fromReadRepo,
            IReadOnlyRepository<Employee> employeeReadRepo,
            IReadOnlyRepository<Property> propertyReadRepo)
        {
            _appraisalRepo = appraisalRepo;
            _appraisalrequestRepo = appraisalrequestRepo;
            _fromReadRepo = fromReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _propertyReadRepo = propertyReadRepo;
        }

        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // TryFirst turns an empty query into a Maybe with no value, so a missing property
            // becomes a NotFound error instead of an exception.
            var propertyResult = _propertyReadRepo.Find(new PropertyPkWithPreferencesSpecification(command.PropertyId)).TryFirst();

            if (propertyResult.HasNoValue)
                return Task.FromResult<Result<bool, Error>>( Error.NotFound("Property", "Property", command.PropertyId));
            var propertyPreferences = propertyResult.Value.PropertyPreferences;

            // The preferences are needed later for the auto-accept decision, so a property without
            // them is rejected before any appraisal work starts.
            if (propertyPreferences == null)
                return Task.FromResult<Result<bool, Error>>( Error.NotFound("PropertyPreferences", "PropertyPreferences", command.PropertyId));

            // Appraisals are keyed by property and appraisal id together, which is why the
            // not-found key is formatted as "propertyId-appraisalId".
            var appraisalResult = _appraisalRepo.Find(new AppraisalPKSpecificationWithAnswers(command.PropertyId, command.AppraisalId)).TryFirst();
            if (appraisalResult.HasNoValue)
                return Task.FromResult<Result<bool, Error>>( Error.NotFound("Appraisal", "Appraisal", $"{command.PropertyId}-{command.AppraisalId}"));

            // The form is only checked for existence here; its contents are not used later in this
            // method.
            if (_fromReadRepo.Find(new FormPKSpecification(command.PropertyId, appraisalResult.Value.FormId)).TryFirst().HasNoValue)
                return Task.FromResult<Result<bool, Error>>( Error.NotFound("Form", "Form", $"{command.PropertyId}-{appraisalResult.Value.FormId}"));

            // Id inherits the ValueObject operator, so the comparison is by value rather than
            // reference equality on Id.
            if (appraisalResult.Value.AppraiserUserId != command.LoggedInUserId)
                return Task.FromResult<Result<bool, Error>>( Appraisal.AppraisalAppraiserAssignedToAnotherAppraiser());

            // The employee is matched on the property and the appraisal's employee number, not on
            // the logged-in user.
            var employeeResult = _employeeReadRepo.GetAll().Where(e => e.PropertyId == command.PropertyId && e.EmployeeNumber == appraisalResult.Value.EmployeeNumber).TryFirst();
            if (employeeResult.HasNoValue)
                return Task.FromResult<Result<bool, Error>>( Error.NotFound("User", "User", $"{command.PropertyId}-{appraisalResult.Value.EmployeeNumber}"));

            var appraisalState = appraisalResult.Value.GetAppraisalState();
            // The state object for the appraisal's current state decides whether assessing is
            // allowed, and any failure it returns is passed back as is.
            var result = appraisalState.Assess(appraisalResult.Value);
            if (result.IsFailure)
                return Task.FromResult<Result<bool, Error>>( result.Error);

            if (propertyPreferences.AutoAcceptApprisal)
            {
                var appraisalRequest = _appraisalrequestRepo.Find(new AppraisalRequestPKSpecificationWithAppraisal(appraisalResult.Value.PropertyId, appraisalResult.Value.RequestId)).First();
                // All returns true when the filter matches nothing, so a request with no
                // appraisals for this employee is still reviewed and accepted.
                if (appraisalRequest.Appraisals.Where(a => a.EmployeeNumber == employeeResult.Value.EmployeeNumber).All(a => a.StateId == AppraisalState.Assessed.StateId))
                {
                    // Review runs before Accept, and the first failure returns its Error without
                    // attempting the next step.
                    result = appraisalRequest.Review(employeeResult.Value.EmployeeNumber);
                    if (result.IsFailure)
                        return Task.FromResult<Result<bool, Error>>( result.Error);

                    result = appraisalRequest.Accept(employeeResult.Value.EmployeeNumber);
                    if (result.IsFailure)
                        return Task.FromResult<Result<bool, Error>>( result.Error);
                }
            }

            // Reaching this line means every lookup, the assessment and any auto-accept steps
            // succeeded.
            return Task.FromResult<Result<bool, Error>>( true);
        }
    }
}
