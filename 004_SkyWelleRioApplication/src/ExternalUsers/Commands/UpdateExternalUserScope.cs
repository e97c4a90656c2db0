/*
 * Changes the scope of an external user's account. The handler first runs CanHandle against the
 * read repository. That check requires the target user to exist with type ExternalUser, and the
 * logged-in user to exist with type Admin; any failed check returns its Error. Only after that
 * does the handler load the user from the writable repository by primary key and call
 * UpdateUserScope. Any failure from that call is passed through unchanged, and success returns
 * true.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Users.Specifications;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Resources;

namespace Sky.WelleRio.Application.ExternalUsers.Commands;

public static class UpdateExternalUserScope
{
    /// <summary>
    /// Create is the factory used to build the command, and UserScopeId is handed unchanged to the
    /// domain's UpdateUserScope.
    /// </summary>
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        public Id ExternalUserId { get; set; } = null!;
        public Id LoggedInUserId { get; set; } = null!;
        
        private Command(Id externalUserId, Id loggedInUserId, Id userScopeId)
        {
            ExternalUserId = externalUserId;
            LoggedInUserId = loggedInUserId;
            UserScopeId = userScopeId;
        }


        public Id UserScopeId { get; set; }

        public static Command Create(Id externalUserId, Id loggedInUserId, Id userScopeId)
        {
            return new Command(externalUserId, loggedInUserId, userScopeId);
        }
    }
   
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<User> _userRepo;
        private readonly IReadOnlyRepository<User> _userReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;


        public Handler(IRepository<User> userRepo, IReadOnlyRepository<User> userReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _userRepo = userRepo;
            _userReadRepo = userReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            var canHandle = CanHandle(command);
            if (canHandle.IsFailure)
                return Task.FromResult<Result<bool, Error>>(canHandle.Error);

            // First is reached only after CanHandle has found this id in the read repository. The
            // user is loaded here through the writable repository by primary-key specification.
            var externalUser = _userRepo.Find(new UserPKSpecification(command.ExternalUserId)).First();

            // The domain method decides whether the new scope is accepted. Its Error is returned
            // as is, and then true is not reached.
            var updateScopeResult = externalUser.UpdateUserScope(command.UserScopeId);
            if (updateScopeResult.IsFailure)
                return Task.FromResult<Result<bool, Error>>(updateScopeResult.Error);

            return Task.FromResult<Result<bool, Error>>(true);
        }

        /// <summary>
        /// Checks run in order, and the first failure is returned: an unknown target gives
        /// NotFound, a target that is not an external user gives UserTypeNotExternalUser, and a
        /// logged-in user who is missing or not an admin gives UserCannotEditScope.
        /// </summary>
        private Result<bool, Error> CanHandle(Command command)
        {
            //Make Sure ExternalUser Exists
            var externalUser = _userReadRepo.GetAll().TryFirst(p => p.UserId == command.ExternalUserId);
            if (externalUser.HasNoValue)
                return Error.NotFound("User", "User", $"{command.ExternalUserId}");
            if (externalUser.Value.UserTypeId != UserType.ExternalUser) 
                return User.UserTypeNotExternalUser();

            var loggedInUserToCheckIfUserIsAdmin = _userReadRepo.GetAll().TryFirst(p => p.UserId == command.LoggedInUserId);
            // A missing logged-in user and a non-admin get the same error. That error carries the
            // target user's name, not the logged-in user's name.
            if (loggedInUserToCheckIfUserIsAdmin.HasNoValue || loggedInUserToCheckIfUserIsAdmin.Value.UserTypeId != UserType.Admin)
                return User.UserCannotEditScope(externalUser.Value.UserName);

            return true;
        }
    }
}
