/*
 * Creates an external user and returns its new id. Handle reads the cluster preferences, then runs
 * CanHandle, then uploads the optional photo, then takes the next user id, and finally builds the
 * user with the factory and adds it to the write repository. The steps stop at the first failure,
 * whose Error is returned inside an already completed task. The permission and uniqueness checks
 * go through the read-only repository, and the new user goes to the write repository. The cluster
 * id comes only from the preferences, never from the command.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.ExternalUsers.Commands
{
    public static class AddExternalUser
    {
        /// <summary>
        /// The constructor is private, so a command is built through Create. Its properties still
        /// have public setters and can be changed afterwards.
        /// </summary>
        public sealed class Command : ICommand<Result<int, Error>>
        {
            public Id LoggedInUserId { get; set; } = null;
            public UserInfo UserInfo { get; set; } = null;
            private Command(Id loggedInUserId, UserInfo userInfo, string loginId, Id userScopeId, Photo photo)
            {
                LoggedInUserId = loggedInUserId;
                UserInfo = userInfo;
                LoginId = loginId;
                UserScopeId = userScopeId;
                Photo = photo;

            }
            public static Command Create(Id loggedInUserId, UserInfo userInfo, string loginId, Id userScopeId, Photo photo)
            {
                return new Command(loggedInUserId, userInfo, loginId, userScopeId, photo);
            }
            public string LoginId { get; set; }
            public Id UserScopeId { get; set; }
            public Photo Photo { get; set; }
        }

        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<int, Error>>, Result<int, Error>>
        {
            private readonly IRepository<User> _userRepo;
            private readonly IReadOnlyRepository<User> _userReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;
            public Handler(IRepository<User> userRepo,
                           IReadOnlyRepository<User> userReadRepo,
                           GetClusterPreferences getClusterPreferences)
            {
                _userRepo = userRepo;
                _userReadRepo = userReadRepo;
                _getClusterPreferences = getClusterPreferences;

            }

            /// <summary>
            /// The method runs synchronously, so every outcome is wrapped with Task.FromResult, and
            /// the cancellation token is never read. On success the result is the UserId value cast
            /// to int.
            /// </summary>
            public Task<Result<int, Error>> Handle(CommandEnvelope<Command, Result<int, Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;

                // The new user belongs to the cluster of the cluster preferences; if they cannot be
                // read, nothing is added.
                var clusterPreferences = _getClusterPreferences.GetData();
                if (clusterPreferences.IsFailure)
                    return Task.FromResult<Result<int, Error>>(clusterPreferences.Error);

                // CanHandle runs after the preferences read, so a preferences failure is reported
                // ahead of any permission or duplicate error.
                var canHandle = CanHandle(command);
                if (canHandle.IsFailure)
                    return Task.FromResult<Result<int, Error>>(canHandle.Error);

                // The photo is uploaded only after every check has passed; no photo gives a null
                // key.
                string photoKey = null;
                if (command.Photo != null)
                {
                    // The returned value becomes the stored photo key. GetExternalUserById later
                    // reads the photo back at "User/" followed by that key.
                    var photo = command.Photo.AddPhoto("User");
                    if (photo.IsFailure)
                        return Task.FromResult<Result<int, Error>>(photo.Error);
                    photoKey = photo.Value;
                }

                // The id is computed here so that it can be passed to the factory and also
                // returned as the command's result.
                var userId = _userRepo.GetNextId(u => u.UserId);
                var user = User.Factory.Create(clusterPreferences.Value.ClusterId, userId, UserType.ExternalUser, command.UserInfo, command.LoginId, command.UserScopeId, photoKey);
                if (user.IsFailure)
                    return Task.FromResult<Result<int, Error>>(user.Error);

                // The user is only handed to the repository; this handler does not save.
                _userRepo.Add(user.Value);

                return Task.FromResult<Result<int, Error>>((int)userId);
            }

            /// <summary>
            /// Returns true, or the error from the first check that fails, in this order: admin
            /// caller, then user name, login id, email and mobile number. For example, a command
            /// whose login id and email are both taken reports only the LoginId error.
            /// </summary>
            private Result<bool, Error> CanHandle(Command command)
            {
                var user = _userReadRepo.GetAll()
                                          .TryFirst(u => u.UserId == command.LoggedInUserId);
                // An unknown logged-in user and a logged-in user who is not an admin get the same
                // error.
                if (user.HasNoValue || user.Value.UserTypeId != UserType.Admin)
                    return User.UserCannotAddUser();

                var userTask = _userReadRepo.GetAll();

                var userNameExists = userTask.Any(u => u.UserName == command.UserInfo.UserName);
                if (userNameExists)
                    return (Result<bool, Error>)Error.ValueAlreadyExist("UserName", "UserName", command.UserInfo.UserName);

                var loginIdExists = userTask.Any(u => u.LoginId == command.LoginId);
                if (loginIdExists)
                    return (Result<bool, Error>)Error.ValueAlreadyExist("LoginId", "LoginId", command.LoginId);

                var emailExists = userTask.Any(u => u.Email == command.UserInfo.Email);
                if (emailExists)
                    return (Result<bool, Error>)Error.ValueAlreadyExist("Email", "Email", command.UserInfo.Email);

                // The mobile number is optional. A null or empty number skips the duplicate check,
                // so any number of users may have no mobile number.
                if (!string.IsNullOrEmpty(command.UserInfo.MobileNumber))
                {
                    var mobileExists = userTask.Any(u => u.MobileNumber == command.UserInfo.MobileNumber);
                    if (mobileExists)
                        return (Result<bool, Error>)Error.ValueAlreadyExist("MobileNumber", "MobileNumber", command.UserInfo.MobileNumber);
                }

                return true;
            }
        }
    }
}
