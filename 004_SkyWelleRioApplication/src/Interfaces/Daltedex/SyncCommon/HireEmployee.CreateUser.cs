using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public partial class HireEmployee
    {
        /// <summary>
        /// Creates the employee's login as an employee user of the cluster, scoped to the
        /// property, named like the employee's short name (first and last name), and queues it in
        /// the repository; returns the new user id. Nothing is saved here.
        /// </summary>
        Result<Id, Error> CreateUser(EmployeeInfo employeeInfo, Id clusterId)
        {
            var userInfoResult = UserInfo.Create($"{employeeInfo.EmployeeName1?.Trim()} {employeeInfo.EmployeeName4?.Trim()}",
                                                 employeeInfo.Email, employeeInfo.MobileNumber);
            if (userInfoResult.IsFailure)
                return userInfoResult.Error;

            var userId = _userRepo.GetNextId(u => u.UserId);

            var userResult = User.Factory.Create(clusterId, userId, UserType.Employee, userInfoResult.Value,
                                                 employeeInfo.LoginId, UserScope.Property, null);
            if (userResult.IsFailure)
                return userResult.Error;

            _userRepo.Add(userResult.Value);
            return userId;
        }
    }
}
