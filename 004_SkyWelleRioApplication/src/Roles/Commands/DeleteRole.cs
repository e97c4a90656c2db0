/*
 * Deletes a role by id as a MediatR command. Command carries the id; Handler receives it inside a
 * CommandEnvelope, looks the role up through a specification and removes it from the repository.
 * An unknown id becomes a NotFound error in the Result, and success returns true.
 */
using MediatR;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Roles.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using CSharpFunctionalExtensions;

namespace Sky.WelleRio.Application.Roles.Commands;

public static class DeleteRole
{
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        /// <summary>
        /// The constructor is private, so callers must build commands through Create.
        /// </summary>
        private Command(Id roleId)
        {
            RoleId = roleId;
        }

        public Id RoleId { get; private set; }

        public static Command Create(Id roleId)
        {
            return new Command(roleId);
        }
    }
    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private readonly IRepository<Role> _roleRepo;

        public Handler(IRepository<Role> roleRepo)
        {
            _roleRepo = roleRepo;
        }

        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // TryFirst returns the first match or an empty Maybe, so no match means HasNoValue.
            var roleMaybe = _roleRepo.Find(new RolePKSpecificationWithRoleProperties(command.RoleId)).TryFirst();
            if (roleMaybe.HasNoValue) return Task.FromResult((Result<bool, Error>)Error.NotFound("Role", "Role", $"{command.RoleId}"));
            
            _roleRepo.Remove(roleMaybe.Value);

            // The work runs synchronously, so Task.FromResult wraps the result to fit the async
            // handler signature.
            return Task.FromResult((Result<bool, Error>)true);
        }
    }
}
