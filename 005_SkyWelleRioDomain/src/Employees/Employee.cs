/*
 * Models an employee as an aggregate root that holds identity, name, job, contact and lifecycle
 * fields. Every property has a private setter except NationalityCode, so changes normally go
 * through Factory.Create and the instance methods. Create and UpdateMainInfo apply the same name
 * rules: the first and fourth names are required, and the second and third are trimmed or set to
 * null when blank. The alternate names are required and normalized only when isUseAlternateNames
 * is true. Lifecycle methods move EmployeeStateId between Current, Terminated and Archived and
 * keep TerminationDate in step, while computed, unmapped properties build display names from the
 * first and fourth name fields.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Sky.WelleRio.Domain.Employees
{
    public class Employee : AggregateRoot
    {
        public static class Factory
        {
            /// <summary>
            /// Checks the required fields, then builds the employee and normalizes the optional
            /// names. A returned Error or Employee becomes the failure or success side of the
            /// Result through the library's implicit conversions. employeeNumber, employeeName1,
            /// employeeName4 and mobileNumber are stored exactly as passed, with no trimming.
            /// </summary>
            public static Result<Employee, Error> Create(Id propertyId, string employeeNumber, string employeeName1,
                string employeeName2, string employeeName3, string employeeName4,
                string employeeName1Alternate, string employeeName2Alternate, string employeeName3Alternate, string employeeName4Alternate,
                Id employeeStateId, Id positionId, Id adminUnitId, Id gradeId, Id positionStateId, DateOnly joiningDate, Email email,
                string mobileNumber, Id userId, string nationalityCode, Id genderId, Id employeeTypeId, bool isUseAlternateNames)
            {
                // The checks run in this order and the first failure is returned. A
                // whitespace-only value counts as missing, so an employeeNumber of "  " fails
                // here.
                if (string.IsNullOrWhiteSpace(employeeNumber)) return Error.ValueRequired("employeeNumber", "employeeNumber");
                if (string.IsNullOrWhiteSpace(employeeName1)) return Error.ValueRequired("employeeName1", "employeeName1");
                if (string.IsNullOrWhiteSpace(employeeName4)) return Error.ValueRequired("employeeName4", "employeeName4");
                // The first and fourth alternate names are required only when the flag is set.
                // With the flag off, any alternate values passed in are discarded further down.
                if (isUseAlternateNames && string.IsNullOrWhiteSpace(employeeName1Alternate)) return Error.ValueRequired("employeeName1Alternate", "employeeName1Alternate");
                if (isUseAlternateNames && string.IsNullOrWhiteSpace(employeeName4Alternate)) return Error.ValueRequired("employeeName4Alternate", "employeeName4Alternate");

                // The constructor copies the raw arguments, alternates included. The lines that
                // follow overwrite the optional names with their normalized values.
                var response = new Employee(propertyId, employeeNumber, employeeName1, employeeName2, employeeName3, employeeName4,
                    employeeName1Alternate, employeeName2Alternate, employeeName3Alternate, employeeName4Alternate,
                    employeeStateId, positionId, adminUnitId, gradeId, positionStateId, joiningDate, email, mobileNumber, userId,
                    nationalityCode, genderId, employeeTypeId);

                // A blank optional name becomes null, not an empty string, and a non-blank one is
                // trimmed, so " Ali " is stored as "Ali".
                response.EmployeeName2 = string.IsNullOrWhiteSpace(employeeName2) ? null : employeeName2.Trim();
                response.EmployeeName3 = string.IsNullOrWhiteSpace(employeeName3) ? null : employeeName3.Trim();


                // With the flag on, all four alternates are normalized. The first and fourth
                // passed the checks above, so they end up non-null.
                if (isUseAlternateNames)
                {
                    response.EmployeeName1Alternate = string.IsNullOrWhiteSpace(employeeName1Alternate) ? null : employeeName1Alternate.Trim();
                    response.EmployeeName2Alternate = string.IsNullOrWhiteSpace(employeeName2Alternate) ? null : employeeName2Alternate.Trim();
                    response.EmployeeName3Alternate = string.IsNullOrWhiteSpace(employeeName3Alternate) ? null : employeeName3Alternate.Trim();
                    response.EmployeeName4Alternate = string.IsNullOrWhiteSpace(employeeName4Alternate) ? null : employeeName4Alternate.Trim();
                }
                else
                {
                    // With the flag off, the alternates are cleared even if the caller passed
                    // values, so EmployeeShortNameAlternate returns null for this employee.
                    response.EmployeeName1Alternate = null;
                    response.EmployeeName2Alternate = null;
                    response.EmployeeName3Alternate = null;
                    response.EmployeeName4Alternate = null;
                }

                return response;
            }
        }


        private Employee(Id propertyId, string employeeNumber, string employeeName1, string employeeName4,
            Id employeeStateId, Id positionId, Id adminUnitId, Id gradeId, Id positionStateId, DateOnly joiningDate, Id userId)
        {
            PropertyId = propertyId;
            EmployeeNumber = employeeNumber;
            EmployeeName1 = employeeName1;
            EmployeeName4 = employeeName4;
            EmployeeStateId = employeeStateId;
            PositionId = positionId;
            AdminUnitId = adminUnitId;
            GradeId = gradeId;
            PositionStateId = positionStateId;
            JoiningDate = joiningDate;
            UserId = userId;
        }


        /// <summary>
        /// Assigns every field straight from its arguments without any checks. Factory.Create is
        /// the path that validates and then calls it.
        /// </summary>
        private Employee(Id propertyId, string employeeNumber, string? employeeName1, string? employeeName2,
            string? employeeName3, string? employeeName4, string? employeeName1Alternate, string? employeeName2Alternate,
            string? employeeName3Alternate, string? employeeName4Alternate, Id employeeStateId, Id positionId,
            Id adminUnitId, Id gradeId, Id positionStateId, DateOnly joiningDate, Email email, string? mobileNumber,
            Id? userId, string nationalityCode, Id genderId, Id employeeTypeId)
        {
            PropertyId = propertyId;
            EmployeeNumber = employeeNumber;
            EmployeeName1 = employeeName1;
            EmployeeName2 = employeeName2;
            EmployeeName3 = employeeName3;
            EmployeeName4 = employeeName4;

            EmployeeName1Alternate = employeeName1Alternate;
            EmployeeName2Alternate = employeeName2Alternate;
            EmployeeName3Alternate = employeeName3Alternate;
            EmployeeName4Alternate = employeeName4Alternate;

            EmployeeStateId = employeeStateId;
            PositionId = positionId;
            AdminUnitId = adminUnitId;
            GradeId = gradeId;
            PositionStateId = positionStateId;
            JoiningDate = joiningDate;
            BusinessEmail = email;
            MobileNumber = mobileNumber;

            UserId = userId;
            NationalityCode = nationalityCode;
            GenderId = genderId;
            EmployeeTypeId = employeeTypeId;
        }

        public Id PropertyId { get; private set; }

        /// <summary>
        /// These MaxLength limits are declared as metadata only. No method in this class checks
        /// string lengths itself.
        /// </summary>
        [MaxLength(6)]
        public string EmployeeNumber { get; private set; }

        [MaxLength(20)]
        public string EmployeeName1 { get; private set; }

        [MaxLength(20)]
        public string? EmployeeName2 { get; private set; }

        [MaxLength(20)]
        public string? EmployeeName3 { get; private set; }

        [MaxLength(20)]
        public string EmployeeName4 { get; private set; }

        [MaxLength(20)]
        public string? EmployeeName1Alternate { get; private set; }

        [MaxLength(20)]
        public string? EmployeeName2Alternate { get; private set; }

        [MaxLength(20)]
        public string? EmployeeName3Alternate { get; private set; }

        [MaxLength(20)]
        public string? EmployeeName4Alternate { get; private set; }

        public Id EmployeeStateId { get; private set; }
        public Id? AdminUnitId { get; private set; }
        public Id PositionId { get; private set; }
        public Id GradeId { get; private set; }
        public Id PositionStateId { get; private set; }
        public DateOnly JoiningDate { get; private set; }
        /// <summary>
        /// Set by Terminate and cleared by CancelTermination and Rehire. Archive leaves it as it
        /// is.
        /// </summary>
        public DateOnly? TerminationDate { get; private set; }

        [MaxLength(50)]
        public Email? BusinessEmail { get; private set; }

        [MaxLength(15)]
        public string? MobileNumber { get; private set; }

        [MaxLength(512)]
        public string? PhotoKey { get; private set; }

        [MaxLength(512)]
        public string? SignatureKey { get; private set; }

        public Id? UserId { get; private set; }

        /// <summary>
        /// This is the only property with a public setter, so it can change outside UpdateMainInfo.
        /// </summary>
        [MaxLength(3)]
        public string? NationalityCode { get; set; }
        public Id GenderId { get; private set; }
        public Id EmployeeTypeId { get; private set; }
        /// <summary>
        /// Stays null until StartSync or SetSynced is first called.
        /// </summary>
        public Id? SyncStateId { get; private set; }

        //NotMapped
        [NotMapped]
        public string EmployeeShortName => EmployeeName1 + " " + EmployeeName4;

        //NotMapped
        [NotMapped]
        public string? EmployeeShortNameAlternate
        {
            // Joins whichever of the first and fourth alternate names are non-blank, using one
            // space. "A" and "B" give "A B", only "B" gives "B", and neither gives null. The
            // second and third alternates are never used here.
            get
            {
                string? response = null;
                if (!string.IsNullOrWhiteSpace(EmployeeName1Alternate)) response = EmployeeName1Alternate;

                if (!string.IsNullOrWhiteSpace(EmployeeName4Alternate))
                {
                    // Checking response first means no leading space is added when the first
                    // alternate is blank.
                    if (string.IsNullOrWhiteSpace(response))
                        response = EmployeeName4Alternate;
                    else
                        response = response + " " + EmployeeName4Alternate;
                }

                return response;
            }
        }

        //NotMapped
        [NotMapped]
        public string DisplayName => EmployeeShortName;

        //NotMapped
        [NotMapped]
        public string? DisplayNameAlternate => EmployeeShortNameAlternate;

        /// <summary>
        /// Sets the date and the Terminated state together. The current state is not checked, so
        /// calling this on an archived or already terminated employee simply overwrites both.
        /// </summary>
        public void Terminate(DateOnly terminationDate)
        {
            TerminationDate = terminationDate;
            EmployeeStateId = EmployeeState.Terminated;
        }

        /// <summary>
        /// Has the same effect as Rehire: TerminationDate is cleared and the state goes back to
        /// Current.
        /// </summary>
        public void CancelTermination()
        {
            TerminationDate = null;
            EmployeeStateId = EmployeeState.Current;
        }

        /// <summary>
        /// Changes only the state. TerminationDate keeps its value, so an archived employee can
        /// still carry a termination date.
        /// </summary>
        public void Archive()
        {
            EmployeeStateId = EmployeeState.Archived;
        }

        public void Rehire()
        {
            EmployeeStateId = EmployeeState.Current;
            TerminationDate = null;
        }

        /// <summary>
        /// Sets the position state to Permanent whatever its current value.
        /// </summary>
        public void EndPropation()
        {
            PositionStateId = PositionState.Permanent;
        }

        public void MarkAsDeleted()
        {
        }

        /// <summary>
        /// Applies the same name rules as Factory.Create and returns the first validation failure
        /// before any field changes, so a failed call leaves the employee untouched. Unlike Create,
        /// when isUseAlternateNames is false the existing alternate names are kept, not cleared.
        /// </summary>
        public Result<bool, Error> UpdateMainInfo(string employeeName1,
            string employeeName2,
            string employeeName3,
            string employeeName4,
            string employeeName1Alternate,
            string employeeName2Alternate,
            string employeeName3Alternate,
            string employeeName4Alternate,
            Email email,
            string mobileNumber,
            string nationalityCode,
            Id genderId, bool isUseAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(employeeName1))
                return Error.ValueRequired(nameof(EmployeeName1), nameof(EmployeeName1));
            if (string.IsNullOrWhiteSpace(employeeName4))
                return Error.ValueRequired(nameof(EmployeeName4), nameof(EmployeeName4));

            if (isUseAlternateNames && string.IsNullOrWhiteSpace(employeeName1Alternate)) return Error.ValueRequired(nameof(EmployeeName1Alternate), nameof(EmployeeName1Alternate));
            if (isUseAlternateNames && string.IsNullOrWhiteSpace(employeeName4Alternate)) return Error.ValueRequired(nameof(EmployeeName4Alternate), nameof(EmployeeName4Alternate));

            // The first and fourth names are stored exactly as passed, with no trimming, as in
            // Create.
            EmployeeName1 = employeeName1;

            EmployeeName2 = string.IsNullOrWhiteSpace(employeeName2) ? null : employeeName2.Trim();
            EmployeeName3 = string.IsNullOrWhiteSpace(employeeName3) ? null : employeeName3.Trim();
            EmployeeName4 = employeeName4;

            // There is no else branch, which is why the stored alternates survive a call with the
            // flag off.
            if (isUseAlternateNames)
            {
                EmployeeName1Alternate = string.IsNullOrWhiteSpace(employeeName1Alternate) ? null : employeeName1Alternate.Trim();
                EmployeeName2Alternate = string.IsNullOrWhiteSpace(employeeName2Alternate) ? null : employeeName2Alternate.Trim();
                EmployeeName3Alternate = string.IsNullOrWhiteSpace(employeeName3Alternate) ? null : employeeName3Alternate.Trim();
                EmployeeName4Alternate = string.IsNullOrWhiteSpace(employeeName4Alternate) ? null : employeeName4Alternate.Trim();
            }


            BusinessEmail = email;
            // A blank mobile number becomes null and any other value is trimmed. Create stores its
            // initial value untouched.
            MobileNumber = string.IsNullOrWhiteSpace(mobileNumber) ? null : mobileNumber.Trim(); ;

            // The nationality code, email and gender are stored without any checks.
            NationalityCode = nationalityCode;
            GenderId = genderId;

            return true;
        }

        /// <summary>
        /// Overwrites every job field and always returns true, because nothing here is validated.
        /// </summary>
        public Result<bool, Error> UpdateJob(Id positionId, Id positionStateId, Id adminUnitId, Id gradeId,
            DateOnly joiningDate, Id employeeTypeId)
        {
            PositionId = positionId;
            PositionStateId = positionStateId;
            AdminUnitId = adminUnitId;
            GradeId = gradeId;
            JoiningDate = joiningDate;
            EmployeeTypeId = employeeTypeId;
            return true;
        }

        /// <summary>
        /// Sets the sync state to Pending. Neither this method nor SetSynced checks the prior
        /// state, so SetSynced also works without a preceding StartSync.
        /// </summary>
        public void StartSync()
        {
            SyncStateId = SyncState.Pending;
        }

        public void SetSynced()
        {
            SyncStateId = SyncState.Synced;
        }
    }
}
