/*
 * Moves an employee to another property or employee number by hiring a new employee record and
 * then terminating the old one. Handle first requires the cluster preferences lookup to succeed
 * and loads the old employee. It builds an EmployeeInfo that copies personal data from the old
 * record and takes the placement data from the request. That info is passed to HireEmployee, and
 * termination through TerminateEmployee is attempted only if the hire succeeds. The first error
 * from either step is returned as is.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;

public class ChangeEmployeeProperty
{
      private HireEmployee _hireEmployee;
      private TerminateEmployee _terminateEmployee;
      private IRepository<Employee> _employeeRepo;
      private readonly GetClusterPreferences _getClusterPreferences;

      public ChangeEmployeeProperty(TerminateEmployee terminateEmployee, IRepository<Employee> employeeRepo, GetClusterPreferences getClusterPreferences, HireEmployee hireEmployee)
      {
            _terminateEmployee = terminateEmployee;
            _employeeRepo = employeeRepo;
            _getClusterPreferences = getClusterPreferences;
            _hireEmployee = hireEmployee;
      }

      /// <summary>
      /// 1. Perform hiring operation on new employeeInfo
      /// 2. Initiate termination for old employeeInfo
      /// </summary>
      /// <param name="changeEmployeePropertyInfo">Old and new employee identifiers with the new assignment data</param>
      public Result<bool, Error> Handle(ChangeEmployeePropertyInfo changeEmployeePropertyInfo)
      {
            //Get Current cluster data
            var pref = _getClusterPreferences.GetData();
            if (pref.IsFailure)
                  return pref.Error;
            bool useAlternateName = pref.Value.UseAlternateNames;

            //Get Old Employee Information
            var oldEmployeeInfo = _employeeRepo.Find(new EmployeePKSpecification(changeEmployeePropertyInfo.OldPropertyId, changeEmployeePropertyInfo.OldEmployeeNumber)).FirstOrDefault();
            if (oldEmployeeInfo == null)
                  return Error.NotFound(nameof(Employee), nameof(Employee), $"{changeEmployeePropertyInfo.OldPropertyId} - {changeEmployeePropertyInfo.OldEmployeeNumber}");

            // Gender is passed on as text. Any GenderId other than Female's becomes "Male".
            string gender = "Male";
            if (oldEmployeeInfo.GenderId == Gender.Female.ID)
                  gender = "Female";

            //Generate new EmployeeInfo
            EmployeeInfo newEmployeeInfo = new EmployeeInfo
            {
                  PropertyId = changeEmployeePropertyInfo.NewPropertyId,
                  EmployeeNumber = changeEmployeePropertyInfo.NewEmployeeNumber,
                  EmployeeName1 = oldEmployeeInfo.EmployeeName1,
                  EmployeeName2 = oldEmployeeInfo.EmployeeName2,
                  EmployeeName3 = oldEmployeeInfo.EmployeeName3,
                  EmployeeName4 = oldEmployeeInfo.EmployeeName4,
                  EmployeeName1Alternate = oldEmployeeInfo.EmployeeName1Alternate,
                  EmployeeName2Alternate = oldEmployeeInfo.EmployeeName2Alternate,
                  EmployeeName3Alternate = oldEmployeeInfo.EmployeeName3Alternate,
                  EmployeeName4Alternate = oldEmployeeInfo.EmployeeName4Alternate,
                  Email = oldEmployeeInfo.BusinessEmail,
                  PositionId = changeEmployeePropertyInfo.PositionId,
                  AdminUnitId = changeEmployeePropertyInfo.AdminUnitId,
                  GradeId = changeEmployeePropertyInfo.GradeId,
                  JoiningDate = changeEmployeePropertyInfo.JoiningDate,
                  PositionState = changeEmployeePropertyInfo.PositionState,
                  MobileNumber = oldEmployeeInfo.MobileNumber,
                  NationalityCode = oldEmployeeInfo.NationalityCode,
                  EmployeeTypeId = changeEmployeePropertyInfo.EmployeeTypeId,
                  Gender = gender,
                  LoginId = changeEmployeePropertyInfo.LoginId,
            };

            //Perform Hiring Opearation
            var newEmployeeRes = _hireEmployee.Handle(newEmployeeInfo);
            // Returning here skips termination, so the old employee is not terminated when the
            // hire fails.
            if (newEmployeeRes.IsFailure)
                  return newEmployeeRes.Error;

            //Today's Date
            DateTime dateTime = DateTime.Now;

            //Perform Termination Operation
            var terminateEmployeeRes = _terminateEmployee.Handle(changeEmployeePropertyInfo.OldPropertyId, changeEmployeePropertyInfo.OldEmployeeNumber, DateOnly.FromDateTime(dateTime));
            // An error from the termination is returned after the hire has already succeeded.
            if (terminateEmployeeRes.IsFailure)
                  return terminateEmployeeRes.Error;

            return true;
      }
}
