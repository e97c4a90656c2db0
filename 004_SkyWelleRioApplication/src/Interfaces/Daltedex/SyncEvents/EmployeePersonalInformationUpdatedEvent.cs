/*
 * Handles a Daltedex personal-information message by updating an existing employee's names,
 * contact data, nationality and gender, and then the linked user's contact details. It resolves
 * the active interface and the property mapping from the message's property code, then loads the
 * employee by that property's id and the employee number. It reads the cluster preferences for
 * UseAlternateNames, works out a gender id, and checks the nationality code and email before
 * calling employee.UpdateMainInfo. It then finds the user through employee.UserId and calls
 * UpdateContactInfo with the same email and mobile number. Each failure returns a faulted Task
 * carrying the error message.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Domain.Users.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Domain.Clusters.Specifications;
using Sky.WelleRio.Domain.Clusters;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class EmployeePersonalInformationUpdatedEvent
{
    /// <summary>
    /// MediatR notification handler for EmployeePersonalInformationUpdatedMessage envelopes; the
    /// employee and user repositories are read-write, while the country and interface repositories
    /// are read-only.
    /// </summary>
    public sealed class Handler : INotificationHandler<EventEnvelope<EmployeePersonalInformationUpdatedMessage>>
    {
        private IRepository<Employee> _employeeRepo;
        private IRepository<User> _userRepo;
        private readonly IReadOnlyRepository<Country> _countryReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        private readonly IReadOnlyRepository<Interface> _interfaceReadRepo;

        public Handler(
            IRepository<User> userRepo,
            IRepository<Employee> employeeRepo,
            IReadOnlyRepository<Country> countryReadRepo, IReadOnlyRepository<Interface> interfaceReadRepo,
            GetClusterPreferences getClusterPreferences)
        {
            _userRepo = userRepo;
            _employeeRepo = employeeRepo;
            _countryReadRepo = countryReadRepo;
            _getClusterPreferences = getClusterPreferences;
            _interfaceReadRepo = interfaceReadRepo;
        }

        public Task Handle(EventEnvelope<EmployeePersonalInformationUpdatedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;
            
            var activeInterface = _interfaceReadRepo
                .Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            if (activeInterface.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));

            var interfaceProp = activeInterface.Value.InterfaceProperties
                .Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            // An existing but inactive property mapping gives InvalidEntityState, and a missing
            // one gives NotFound; HasValue guards the IsActive read.
            if(interfaceProp.HasValue && !interfaceProp.Value.IsActive)
                return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, "MappingCode").Message));

            if (interfaceProp.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode) .Message));

            // The employee is identified by the pair of mapped property id and message employee
            // number, so the same number under another property is a different employee.
            var employee = _employeeRepo
                .Find(new EmployeePKSpecification(interfaceProp.Value.PropertyId, request_.EmployeeNumber))
                .FirstOrDefault();

                // Check if the record does not exist
                if (employee == null)
                    return Task.FromException(new Exception(Error.NotFound("Employee", "Employee", $"{interfaceProp.Value.PropertyId} - {request_.EmployeeNumber}").Message));

                // Cluster preferences supply UseAlternateNames for UpdateMainInfo, and if they
                // cannot be read the event fails before the employee is changed.
                var maybeClusterPref = _getClusterPreferences
                    .GetData();
                if (maybeClusterPref.IsFailure)
                    return Task.FromException(new Exception(maybeClusterPref.Error.Message));

                var useAlternateNames = maybeClusterPref.Value.UseAlternateNames;
                 
                // Only a case-insensitive "female" maps to Female. Null, "F", or any other value
                // maps to Male.
                var genderId = Gender.Male.ID;
                if (request_.Gender != null && request_.Gender.ToLower() == "female")
                    genderId = Gender.Female.ID!;


                // A null nationality skips the check. A non-null code must match some
                // Country.CountryCode exactly, and the code itself, not a country id, goes to
                // UpdateMainInfo.
                if (request_.NationalityCode != null)
                {
                    var country = _countryReadRepo.GetAll().Where(c => c.CountryCode == request_.NationalityCode);
                    if (country.TryFirst().HasNoValue)
                        return Task.FromException(new Exception(Error
                            .NotFound("Country", "Country", request_.NationalityCode ?? "").Message));
                }

                // Blank email leaves email null, which is then passed on to both the employee and
                // the user. A non-blank email that fails Email.Create stops the event with
                // InvalidEmail before any update.
                Email? email = null;
                if (!string.IsNullOrWhiteSpace(request_.Email))
                {
                    var emailRes = Email
                        .Create(request_.Email);
                    if (emailRes.IsFailure)
                        return Task.FromException(new Exception(Error
                            .InvalidEmail().Message));
                    email = emailRes.Value;
                }
                
                // The gender id from the rule above and the preference flag are passed along with
                // the message's names and contact data, and a failure result becomes a faulted
                // Task.
                var res = employee.UpdateMainInfo(
                    request_.EmployeeName1,
                    request_.EmployeeName2,
                    request_.EmployeeName3,
                    request_.EmployeeName4,
                    request_.EmployeeName1Alternate,
                    request_.EmployeeName2Alternate,
                    request_.EmployeeName3Alternate,
                    request_.EmployeeName4Alternate,
                    email,
                    request_.MobileNumber,
                    request_.NationalityCode,
                    genderId,
                    useAlternateNames
                );

                if (res.IsFailure)
                    return Task.FromException(new Exception(res.Error.Message));


                // The user is found through the employee's UserId, and this lookup runs only after
                // UpdateMainInfo has already been applied to the loaded employee.
                var maybeUser = _userRepo
                    .Find(new UserPKSpecification(employee.UserId))
                .TryFirst();

                // Check if the record does not exist
                if (maybeUser.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("User", "User", (int)employee.UserId)
                        .Message));
                
                var user = maybeUser.Value;

                // Gives the user the same email and mobile number as the employee, so a blank
                // email in the message also clears the user's email.
                user.UpdateContactInfo(email, request_.MobileNumber);
                return Task.FromResult(true);
        }
    }
}
