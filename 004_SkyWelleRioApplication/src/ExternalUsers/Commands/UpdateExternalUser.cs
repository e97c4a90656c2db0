/*
 * Updates an external user's profile for an admin and mirrors the new email and phone number to a
 * remote auth API. The handler receives the command inside an envelope and blanks an empty mobile
 * number to null. It then runs the permission and uniqueness checks in CanHandle, loads the user,
 * updates the photo and the user info, and finally sends a PUT to the remote API. Each step
 * returns its Error as soon as it fails, and later steps do not run. The user info is updated
 * before the remote call, so a remote failure is reported after UpdateUserInfo has already
 * succeeded.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Domain.Users.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.ExternalUsers.Commands
{
    public static class UpdateExternalUser
    {
        /// <summary>
        /// Holds the target user id, the caller's id, the caller's id token, the API settings, the
        /// new user info and the photo. The constructor is private, so instances are built through
        /// Create.
        /// </summary>
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            private Command(Id externalUserId, Id loggedInUserId, string idToken, AppSettings appSettings, UserInfo userInfo, Photo photo)
            {
                ExternalUserId = externalUserId;
                LoggedInUserId = loggedInUserId;
                IdToken = idToken;
                Settings = appSettings;
                UserInfo = userInfo;
                Photo = photo;
            }

            public Id ExternalUserId { get; set; }
            public Id LoggedInUserId { get; set; }
            public string IdToken { get; set; }
            public AppSettings Settings { get; set; }
            public UserInfo UserInfo { get; set; }
            public Photo Photo { get; set; }

            public static Command Create(Id externalUserId, Id loggedInUserId, string idToken, AppSettings appSettings, UserInfo userInfo, Photo photo) => new(externalUserId, loggedInUserId, idToken, appSettings, userInfo, photo);

            /// <summary>
            /// Supplies the API base address and key for the request headers, plus the user pool
            /// client id and secret that go into the JSON body.
            /// </summary>
            public class AppSettings
            {
                public AppSettings(string apiBaseUrl, string apiKey, string userPoolClientId, string userPoolClientSecret)
                {
                    ApiBaseUrl = apiBaseUrl;
                    ApiKey = apiKey;
                    UserPoolClientId = userPoolClientId;
                    UserPoolClientSecret = userPoolClientSecret;
                }

                public string ApiBaseUrl { get; set; }
                public string ApiKey { get; set; }
                public string UserPoolClientId { get; set; }
                public string UserPoolClientSecret { get; set; }
            }
        }

        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            private readonly IRepository<User> _userRepo;
            private readonly IReadOnlyRepository<User> _userReadRepo;

            public Handler(IRepository<User> userRepo, IReadOnlyRepository<User> userReadRepo)
            {
                _userRepo = userRepo;
                _userReadRepo = userReadRepo;
            }

            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;

                // Turning "" into null makes CanHandle skip the mobile uniqueness check. It also
                // makes the remote payload send null instead of an empty phone number.
                if (string.IsNullOrEmpty(command.UserInfo.MobileNumber))
                    command.UserInfo.MobileNumber = null;

                var canExecute = CanHandle(command);
                if (canExecute.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(canExecute.Error);

                // First() assumes CanHandle has already found this id through the read repository;
                // if the write repository returns nothing, First throws instead of returning an
                // Error.
                var user = _userRepo.Find(new UserPKSpecification(command.ExternalUserId)).First();

                // The existing PhotoKey is passed in, and the resulting photo value feeds
                // UpdateUserInfo.
                var photo = command.Photo.UpdatePhoto("User", user.PhotoKey);
                if (photo.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(photo.Error);

                var updateUserInfo = user.UpdateUserInfo(command.UserInfo, photo.Value);
                if (updateUserInfo.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(updateUserInfo.Error);

                // The remote update is keyed by the stored LoginId, not by the new UserName from
                // the command.
                var updateUserAWS = UpdateUserAWS(command, user.LoginId);
                if (updateUserAWS.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(updateUserAWS.Error);

                return Task.FromResult<Result<bool, Error>>(true);
            }

            /// <summary>
            /// Checks run in a fixed order: caller is an admin, target exists, target is an
            /// external user, then uniqueness of user name, email and mobile number. The first
            /// failing check decides the error.
            /// </summary>
            private Result<bool, Error> CanHandle(Command command)
            {
                var currentUser = _userReadRepo.GetAll().Where(u => u.UserId == command.LoggedInUserId).TryFirst();
                if (currentUser.HasNoValue || currentUser.Value.UserTypeId != UserType.Admin)
                    return User.UserCannotEditUser();

                var user = _userReadRepo.Find(new UserPKSpecification(command.ExternalUserId)).TryFirst();
                if (user.HasNoValue)
                    return Error.NotFound(nameof(User), nameof(User), $"{command.ExternalUserId}");

                if (user.Value.UserTypeId != UserType.ExternalUser)
                    return User.UserTypeNotExternalUser();

                // Excluding the edited user lets them keep their own values. For example, user 5
                // resubmitting their current email only conflicts if another user already has it.
                var notSameUsers = _userReadRepo.GetAll().Where(u => u.UserId != command.ExternalUserId);

                var userExist = notSameUsers.Any(u => u.UserName == command.UserInfo.UserName);
                if (userExist)
                    return Error.ValueAlreadyExist(nameof(User.UserName), nameof(User.UserName), command.UserInfo.UserName);

                userExist = notSameUsers.Any(u => u.Email == command.UserInfo.Email);
                if (userExist)
                    return Error.ValueAlreadyExist(nameof(User.Email), nameof(User.Email), command.UserInfo.Email);

                // Only non-empty numbers are compared, so several users without a mobile number
                // never count as duplicates.
                if (!string.IsNullOrEmpty(command.UserInfo.MobileNumber))
                {
                    userExist = notSameUsers.Any(u => u.MobileNumber == command.UserInfo.MobileNumber);

                    if (userExist)
                        return Error.ValueAlreadyExist(nameof(User.MobileNumber), nameof(User.MobileNumber), command.UserInfo.MobileNumber);
                }

                return true;
            }

            private Result<bool, Error> UpdateUserAWS(Command command, string loginId)
            {
                var client = new HttpClient();
                // The path is appended directly to ApiBaseUrl, so a base ending in "/" produces a
                // double slash.
                var request = new HttpRequestMessage(HttpMethod.Put, command.Settings.ApiBaseUrl + "/Core/Auth/AdminUpdateUserAttributes");
                request.Headers.Add("X-Api-Key", command.Settings.ApiKey);
                // The id token goes into the Authorization header unchanged, with no scheme prefix
                // added.
                request.Headers.Add("Authorization", command.IdToken);

                // The username is trimmed and lowercased, so " JDoe " is sent as "jdoe". Both
                // verified flags are always true, so the updated email and phone are marked
                // verified.
                var payload = new
                {
                    username = loginId.Trim().ToLower(),
                    phoneNumber = command.UserInfo.MobileNumber,
                    PhoneNumberVerified = true,
                    email = command.UserInfo.Email.Value,
                    EmailVerified = true,
                    clientId = command.Settings.UserPoolClientId,
                    clientSecret = command.Settings.UserPoolClientSecret
                };

                var jsonPayload = JsonConvert.SerializeObject(payload);
                var content = new StringContent(jsonPayload, Encoding.UTF8, "application/json");
                request.Content = content;

                HttpResponseMessage response;
                try
                {
                    // The send is awaited synchronously. Any exception during sending maps to the
                    // connection error rather than being rethrown.
                    response = client.SendAsync(request).GetAwaiter().GetResult();
                    var responseContentTask = response.Content.ReadAsStringAsync();

                    if (response.IsSuccessStatusCode)
                    {
                        return true;
                    }
                }
                catch (System.Exception)
                {
                    return User.ConnectionFaildToAWS();
                }

                // Only a 401 gets its own error; any other non-success status, such as 400 or 500,
                // becomes InternalServerError.
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    return Error.UnauthorizedError();
                }

                return Error.InternalServerError();
            }
        }
    }
}
