using MediatR;
using Sky.NetCore.Model.Interfaces;

namespace Sky.NetCore.Dispatcher
{
    /// <summary>
    /// Request wrapper whose response type is the command's declared result type.
    /// </summary>
    public class CommandEnvelope<TCommand, TResult> : IRequest<TResult>
        where TCommand : ICommand<TResult>
    {
        public TCommand Command { get; }

        public CommandEnvelope(TCommand command)
        {
            Command = command;
        }
    }
}
