/*
 * Represents a user as an aggregate with cluster, user type and scope ids, a login id and contact
 * fields, along with static methods that build user errors. Factory.Create requires a non-blank
 * loginId and copies the name, email and mobile number from a UserInfo. UpdateUserInfo later
 * replaces the same three fields and the photo key, while UpdateContactInfo changes only email and
 * mobile number. Several error methods set HttpStatusCode to TooManyRequests (429) or
 * ServiceUnavailable (503), so the caller can report a limit or an outage instead of a plain
 * failure.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;
using System.Net;

namespace Sky.WelleRio.Domain.Users
{
    public class User : AggregateRoot
    {
        /// <summary>
        /// Sets only the ids and the login id and checks nothing; loginId is validated in
        /// Factory.Create.
        /// </summary>
        public User(Id clusterId, Id userId, Id userTypeId, string loginId)
        {
            ClusterId = clusterId;
            UserId = userId;
            LoginId = loginId;
            UserTypeId = userTypeId;
        }

        public Id UserId { get; private set; }
        public Id ClusterId { get; private set; }
        public Id UserTypeId { get; private set; }

        [MaxLength(20)]
        public string LoginId { get; private set; }

        [MaxLength(50)]
        public string UserName { get; private set; }
        public Id UserScopeId { get; private set; }
        [MaxLength(50)]
        public Email Email { get; private set; }
        [MaxLength(15)]
        public string MobileNumber { get; private set; }

        [MaxLength(512)]
        public string PhotoKey { get; private set; }

        /// <summary>
        /// Always returns success; the scope id is stored without any check.
        /// </summary>
        public Result<bool, Error> UpdateUserScope(Id userScopeId)
        {
            UserScopeId = userScopeId;

            return true;
        }
        /// <summary>
        /// Copies the three UserInfo fields as they are; UserInfo.Create trims and requires the
        /// user name, but nothing here checks it again, and a null userInfo throws.
        /// </summary>
        public Result<bool, Error> UpdateUserInfo(UserInfo userInfo, string userPhotoKey)
        {
            UserName = userInfo.UserName;
            Email = userInfo.Email;
            MobileNumber = userInfo.MobileNumber;
            PhotoKey = userPhotoKey;

            return true;
        }
        /// <summary>
        /// Unlike UpdateUserInfo, this leaves UserName and PhotoKey unchanged and returns no
        /// Result.
        /// </summary>
        public void UpdateContactInfo(Email email, string mobileNumber)
        {
            Email = email;
            MobileNumber = mobileNumber;
        }
        /// <summary>
        /// Uses the same message for an unknown login and a wrong password, and keys the error to
        /// LoginId.
        /// </summary>
        public static Error InvalidUserNameOrPassword()
        {
            return new Error("LoginId", "Invalid username or password.");
        }

        public static Error InvalidCurrentPassword()
        {
            return new Error("User", "Incorrect current password");
        }
        public static Error UserHasNoPermissions()
        {
            return new Error("User", "User has no permissions");
        }

        public static Error MaximumVerificationCodeExceeded()
        {
            // The three attempt-limit errors carry 429 TooManyRequests, marking them as rate
            // limits.
            return new Error("User", "Maximum verification code request attempts exceeded. Please try again later.")
            {
                HttpStatusCode = HttpStatusCode.TooManyRequests,
            };
        }
        public static Error MaximumConfirmPassowrdExceeded()
        {
            return new Error("User", "Maximum confirm passowrd attempts exceeded. Please try again later.")
            {
                HttpStatusCode = HttpStatusCode.TooManyRequests,
            };
        }
        public static Error MaximumChangePassowrdExceeded()
        {
            return new Error("User", "Maximum change passowrd attempts exceeded. Please try again later.")
            {
                HttpStatusCode = HttpStatusCode.TooManyRequests,
            };
        }
        public static Error VerificationCodeExpired()
        {
            return new Error("User", "The verification code has expired. Please request a new code to complete the process.");
        }
        public static Error ConnectionFaildToAWS()
        {
            // Uses ErrorType.ServiceError with 503 ServiceUnavailable, unlike the other errors
            // here.
            return new Error(ErrorType.ServiceError, "User", "Error while connecting to AWS")
            {
                HttpStatusCode = HttpStatusCode.ServiceUnavailable,
            };
        }
        public static Error UserCannotEditScope(string userName)
        {
            return new Error("Role", "User has no permission to edit scope for user: {0}", [new ExceptionKeyword(userName)]);
        }

        public static Error UserTypeNotExternalUser()
        {
            return new Error("User", "User type is not an external user");
        }
        public static Error UserCannotAddUser()
        {
            return new Error("User", "User has no permission to add user");
        }

        public static Error UserCannotEditUser()
        {
            return new Error("User", "User has no permission to edit user");
        }

        public static class Factory
        {
            /// <summary>
            /// Only loginId is validated. userInfo must not be null because its fields are read in
            /// the initializer, which can set the private setters because it runs inside the class.
            /// </summary>
            public static Result<User, Error> Create(Id clusterId, Id userId, Id userType, UserInfo userInfo, string loginId, Id userScopeId, string userPhotoKey)
            {
                if (string.IsNullOrWhiteSpace(loginId))
                    return Error.ValueRequired("LoginId", "LoginId");

                var user = new User(clusterId, userId, userType, loginId)
                {
                    UserScopeId = userScopeId,
                    UserName = userInfo.UserName,
                    Email = userInfo.Email,
                    MobileNumber = userInfo.MobileNumber,
                    PhotoKey = userPhotoKey
                };
                return user;
            }
        }
    }
}
