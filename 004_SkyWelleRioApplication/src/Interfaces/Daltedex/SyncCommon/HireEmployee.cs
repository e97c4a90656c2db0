/*
 * Hires one employee from an incoming EmployeeInfo record and returns the new Employee or the
 * first Error met. Handle reads the cluster preferences and passes the alternate-names flag and
 * cluster id into Add. Add runs the steps in a fixed order: CanHandle checks the record against
 * stored data, CreateUser supplies the user id, and Employee.Factory.Create builds the entity,
 * which is then added to the employee repository. Every step returns a Result, and the first
 * failure stops the chain and is returned unchanged.
 */
using System;
using Sky.WelleRio.Application.Interfaces.DTO;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Positions.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Users;
using System.Linq;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Clusters.Specifications;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public partial class HireEmployee
    {
        /// <summary>
        /// Only the employee and user repositories are writable; the rest are read-only lookups
        /// used by CanHandle for existence and active-state checks.
        /// </summary>
        private readonly IRepository<Employee> _employeeRepo;
        private readonly IRepository<User> _userRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Grade> _gradeReadRepo;
        private readonly IReadOnlyRepository<Domain.AdminUnits.AdminUnit> _adminUnitReadRepo;
        private readonly IReadOnlyRepository<Position> _positionReadRepo;
        private readonly IReadOnlyRepository<Domain.AdminUnits.AdminUnitPosition> _adminUnitPositionReadRepo;
        private readonly IReadOnlyRepository<PositionGrade> _positionGradeReadRepo;
        private readonly IReadOnlyRepository<Country> _countryReadRepo;
        private readonly IReadOnlyRepository<User> _userReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        /// <summary>
        /// Stores the injected repositories and the preferences query as they are given, with no
        /// checks on them.
        /// </summary>
        public HireEmployee(IRepository<Employee> employeeRepo,
            IRepository<User> userRepo, 
                      IReadOnlyRepository<Employee> employeeReadRepo,
                      IReadOnlyRepository<Grade> gradeRepo,
                      IReadOnlyRepository<Domain.AdminUnits.AdminUnit> adminUnitReadRepo,
                      IReadOnlyRepository<Position> positionReadRepo,
                      IReadOnlyRepository<Domain.AdminUnits.AdminUnitPosition> adminUnitPositionReadRepo,
                      IReadOnlyRepository<PositionGrade> positionGradeReadRepo,
                      IReadOnlyRepository<Country> countryReadRepo,
                      IReadOnlyRepository<User> userReadRepo,
                      GetClusterPreferences getClusterPreferences)
        {
            _employeeRepo = employeeRepo;
            _employeeReadRepo = employeeReadRepo;
            _gradeReadRepo = gradeRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _positionReadRepo = positionReadRepo;
            _adminUnitPositionReadRepo = adminUnitPositionReadRepo;
            _positionGradeReadRepo = positionGradeReadRepo;
            _countryReadRepo = countryReadRepo;
            _userRepo = userRepo;
            _getClusterPreferences = getClusterPreferences;
            _userReadRepo = userReadRepo;
        }

        /// <summary>
        /// Gets the cluster-wide UseAlternateNames flag and ClusterId first, so that every hire
        /// uses the cluster's current preferences; a failed preferences query returns before any
        /// validation or write.
        /// </summary>
        public Result<Employee, Error> Handle(EmployeeInfo employeeInfo)
        {
            //isUseAlternateNames , clusterId => Get from API GetClusterPreferences [Sky.WelleRio.Application.Clusters.Queries.Common.GetClusterPreferences.GetData()] 

            var preferencesResult = _getClusterPreferences.GetData();
            // Returning the bare Error works because CSharpFunctionalExtensions converts an error
            // value implicitly into a failed Result<Employee, Error>.
            if (preferencesResult.IsFailure)
                return preferencesResult.Error;

            var isUseAlternateNames = preferencesResult.Value.UseAlternateNames;
            // The cluster id is used only for user creation, while the alternate-names flag is
            // passed on to the employee factory.
            var addResult = Add(employeeInfo, isUseAlternateNames, preferencesResult.Value.ClusterId);
            if (addResult.IsFailure)
                return addResult.Error;

            return addResult.Value;
        }

        /// <summary>
        /// Validation comes before CreateUser, so a duplicate employee, a duplicate login id or an
        /// invalid structure reference is rejected before a user is created.
        /// </summary>
        Result<Employee, Error> Add(EmployeeInfo employeeInfo, bool isUseAlternateNames, Id clusterId)
        {

            var validateResult = CanHandle(employeeInfo);
            if (validateResult.IsFailure)
                return validateResult.Error;

            // The value of a successful CreateUser result becomes the userId of the new employee.
            var createUserResult = CreateUser(employeeInfo, clusterId);
            if (createUserResult.IsFailure)
                return createUserResult.Error;

            // Position state falls back to Permanent, which covers a null, empty or unrecognised
            // value; for example "contract" gives Permanent.
            Id positionState = PositionState.Permanent.ID;

            // The text is compared after ToLower, so "Probation" and "PROBATION" both map to
            // Probation and "In-Charge" maps to InCharge; the null-conditional operator makes a
            // null value fall through to the default.
            if(employeeInfo.PositionState?.ToLower() == "probation")
                positionState = PositionState.Probation.ID;
            else if (employeeInfo.PositionState?.ToLower() == "in-charge")
                positionState = PositionState.InCharge.ID;

            // Gender defaults to Male; only a value equal to "female" ignoring case, such as
            // "Female", sets Female, and null or any other text stays Male.
            Id gender = Gender.Male.ID;

            if (employeeInfo.Gender != null &&
                employeeInfo.Gender.ToLower() == "female")
                gender = Gender.Female.ID;
            // New hires are always created with EmployeeState.Current; the factory can still
            // reject the data, and its error is returned before anything is added.
            var employeeCreateResult =
                Employee.Factory.Create(
                    propertyId: employeeInfo.PropertyId,
                    employeeNumber: employeeInfo.EmployeeNumber,
                    employeeName1: employeeInfo.EmployeeName1,
                    employeeName2: employeeInfo.EmployeeName2,
                    employeeName3: employeeInfo.EmployeeName3,
                    employeeName4: employeeInfo.EmployeeName4,
                    employeeName1Alternate: employeeInfo.EmployeeName1Alternate,
                    employeeName2Alternate: employeeInfo.EmployeeName2Alternate,
                    employeeName3Alternate: employeeInfo.EmployeeName3Alternate,
                    employeeName4Alternate: employeeInfo.EmployeeName4Alternate,
                    employeeStateId: EmployeeState.Current.ID,
                    positionId: employeeInfo.PositionId,
                    adminUnitId: employeeInfo.AdminUnitId,
                    gradeId: employeeInfo.GradeId,
                    positionStateId: positionState,
                    joiningDate: employeeInfo.JoiningDate,
                    email: employeeInfo.Email,
                    mobileNumber: employeeInfo.MobileNumber,
                    userId: createUserResult.Value,
                    nationalityCode: employeeInfo.NationalityCode,
                    genderId: gender,
                    employeeTypeId: employeeInfo.EmployeeTypeId,
                    isUseAlternateNames: isUseAlternateNames);

            if (employeeCreateResult.IsFailure)
                return employeeCreateResult.Error;

            // The entity goes to the repository only after the factory succeeds; the same instance
            // is then returned to the caller.
            _employeeRepo.Add(employeeCreateResult.Value);
            return employeeCreateResult.Value;
        }

        /// <summary>
        /// Checks run in a fixed order and return at the first problem: duplicate employee, admin
        /// unit, position, grade, admin-unit-position link, position-grade link, country, then
        /// duplicate login id. The true value on success only signals that all checks passed.
        /// </summary>
        Result<bool, Error> CanHandle(EmployeeInfo employeeInfo)
        {
            // An employee is identified by PropertyId together with EmployeeNumber, so the same
            // number under another property is not a duplicate.
            var alreadyExist = _employeeReadRepo.Find(new EmployeePKSpecification(employeeInfo.PropertyId,
                                                                                         employeeInfo.EmployeeNumber))
                                         .TryFirst();
            if (alreadyExist.HasValue)
                return Error.ValueAlreadyExist(nameof(Employee),
                                               "Employee",
                                               $"{employeeInfo.PropertyId} - {employeeInfo.EmployeeNumber}");

            // The admin unit is looked up within the employee's property.
            var adminUnit =
                _adminUnitReadRepo.Find(new AdminUnitWithPositionsSpecification(employeeInfo.PropertyId,
                                                            employeeInfo.AdminUnitId))
                            .TryFirst();

            // State checks are guarded by HasValue, so the not-found check below still catches a
            // missing unit even though it comes after them.
            if (adminUnit.HasValue && !adminUnit.Value.IsActive)
                return Error.InvalidEntityState(nameof(Domain.AdminUnits.AdminUnit),
                                                $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId}",
                                                nameof(Domain.AdminUnits.AdminUnit.IsActive));

            // Employees can only be placed in an admin unit that is a last-level node of its
            // nested set; a unit that has child units is rejected with a "NodeLevel" state error.
            if (adminUnit.HasValue && !adminUnit.Value.NestedSet.IsLastLevel())
                return Error.InvalidEntityState(nameof(Domain.AdminUnits.AdminUnit),
                                                $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId}",
                                                "NodeLevel");

            if (adminUnit.HasNoValue)
                return Error.NotFound("AdminUnit",
                                      "AdminUnit",
                                      $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId}");

            // The position is looked up within the same property as the admin unit.
            var position =
                _positionReadRepo.Find(new PositionWithGradesSpecification(employeeInfo.PropertyId,
                                                           employeeInfo.PositionId))
                           .TryFirst();

            if (position.HasValue && !position.Value.IsActive)
                return Error.InvalidEntityState(nameof(Position),
                                                $"{employeeInfo.PropertyId} - {employeeInfo.PositionId}",
                                                nameof(Position.IsActive));
            if (position.HasNoValue)
                return Error.NotFound("Position",
                                      "Position",
                                      $"{employeeInfo.PropertyId} - {employeeInfo.PositionId}");

            // The grade is checked the same way as the position: an inactive grade gives a state
            // error and a missing one gives NotFound.
            var grade =
                _gradeReadRepo.Find(new GradePKSpecification(employeeInfo.PropertyId,
                                                         employeeInfo.GradeId))
                          .TryFirst();

            if (grade.HasValue && !grade.Value.IsActive)
                return Error.InvalidEntityState(nameof(Grade),
                                                $"{employeeInfo.PropertyId} - {employeeInfo.GradeId}",
                                                nameof(Grade.IsActive));

            if (grade.HasNoValue)
                return Error.NotFound("Grade",
                                      "Grade",
                                      $"{employeeInfo.PropertyId} - {employeeInfo.GradeId}");


            // The position must also be linked to the chosen admin unit, and the link itself must
            // be active; a valid unit and a valid position alone are not enough.
            var adminUnitPosition =
                _adminUnitPositionReadRepo.GetAll()
                    .Where(aup => aup.PropertyId == employeeInfo.PropertyId &&
                                    aup.AdminUnitId == employeeInfo.AdminUnitId &&
                                    aup.PositionId == employeeInfo.PositionId)
                    .TryFirst();

            if (adminUnitPosition.HasValue && !adminUnitPosition.Value.IsActive)
                return Error.InvalidEntityState(nameof(Domain.AdminUnits.AdminUnitPosition),
                                                $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId} - {employeeInfo.PositionId}",
                                                nameof(Domain.AdminUnits.AdminUnitPosition.IsActive));

            if (adminUnitPosition.HasNoValue)
                return Error.NotFound("AdminUnitPosition",
                                      "AdminUnitPosition",
                                      $"{employeeInfo.PropertyId} - {employeeInfo.AdminUnitId} - {employeeInfo.PositionId}");

            // The grade must be allowed for the position through an active PositionGrade row in
            // the same property.
            var positionGrade =
                _positionGradeReadRepo.GetAll()
                    .Where(f => f.PropertyId == employeeInfo.PropertyId &&
                                    f.PositionId == employeeInfo.PositionId &&
                                    f.GradeId == employeeInfo.GradeId)
                    .TryFirst();

            if (positionGrade.HasValue && !positionGrade.Value.IsActive)
                return Error.InvalidEntityState(nameof(PositionGrade),
                                                $"{employeeInfo.PropertyId} - {employeeInfo.PositionId} - {employeeInfo.GradeId}",
                                                nameof(PositionGrade.IsActive));

            if (positionGrade.HasNoValue)
                return Error.NotFound("PositionGrade",
                                      "PositionGrade",
                                      $"{employeeInfo.PropertyId} - {employeeInfo.PositionId} - {employeeInfo.GradeId}");

            // The nationality code has to match a stored CountryCode; when the code is null the
            // NotFound message uses an empty string for it.
            var country = _countryReadRepo.GetAll().Where(c => c.CountryCode == employeeInfo.NationalityCode).TryFirst();
            if (country.HasNoValue)
                return Error.NotFound("Country",
                      "Country",
                      employeeInfo.NationalityCode ?? "");

            // A login id that any existing user already has is rejected, and the error reports
            // that user's UserId rather than the login id.
            var existingUser = _userReadRepo.GetAll().Where(u => u.LoginId == employeeInfo.LoginId).TryFirst();
            if (existingUser.HasValue)
                return Error.ValueAlreadyExist(nameof(User), $"{existingUser.Value.UserId}");

            // Reaching this line means every lookup found an active, matching record and no
            // employee or login id clashed.
            return true;
        }
    }
}
