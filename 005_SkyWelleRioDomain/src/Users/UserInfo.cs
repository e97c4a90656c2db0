/*
 * Groups a user name, email and mobile number into a value object. Create requires a non-blank
 * name and trims it, and equality compares only UserName.
 */
using CSharpFunctionalExtensions;
using ValueObject = Sky.NetCore.Model.ValueObject;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Users
{
    public class UserInfo : ValueObject
    {
        private UserInfo(string userName, Email email, string mobileNumber)
        {
            UserName = userName;
            Email = email;
            MobileNumber = mobileNumber;
        }
        public string UserName { get; set; }
        public Email Email { get; set; }
        public string MobileNumber { get; set; }

        public static Result<UserInfo, Error> Create(string userName, Email email, string mobileNumber)
        {
            if (string.IsNullOrWhiteSpace(userName))
                return Error.ValueRequired("UserName", "UserName");

            userName = userName.Trim();

            return new UserInfo(userName, email, mobileNumber);
        }
        /// <summary>
        /// Only UserName takes part in equality, so two infos named "Ann" with different emails
        /// compare as equal.
        /// </summary>
        protected override IEnumerable<IComparable> GetEqualityComponents()
        {
            yield return UserName;
        }
        }

    }
