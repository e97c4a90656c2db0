/*
 * Declares one entry point that publishes events and sends commands, batch commands and queries,
 * with one overload per result shape.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Net;

namespace Sky.NetCore.Dispatcher.Interfaces
{
    public interface IDispatcher
    {
        Task Dispatch(IEvent IEvent);
        /// <summary>
        /// The bool, int and Guid overloads are picked at compile time from the result type in the
        /// command's declared ICommand interface.
        /// </summary>
        Task<Result<bool, Error>> Dispatch(ICommand<Result<bool, Error>> command, CancellationToken cancellationToken = default(CancellationToken));

        Task<Result<int, Error>> Dispatch(ICommand<Result<int, Error>> command, CancellationToken cancellationToken = default(CancellationToken));

        Task<Result<Guid, Error>> Dispatch(ICommand<Result<Guid, Error>> command, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// The two batch overloads differ only in whether the ResponseEnvelope comes wrapped in a
        /// Result with an Error.
        /// </summary>
        Task<ResponseEnvelope<TFeedback>> Dispatch<TFeedback>(IBatchCommand<ResponseEnvelope<TFeedback>> command, CancellationToken cancellationToken = default(CancellationToken));

        Task<Result<ResponseEnvelope<TFeedback>, Error>> Dispatch<TFeedback>(IBatchCommand<Result<ResponseEnvelope<TFeedback>, Error>> command, CancellationToken cancellationToken = default(CancellationToken));

        Task<Result<TData, Error>> Dispatch<TData>(IQuery<Result<TData, Error>> query, CancellationToken cancellationToken = default(CancellationToken));
    }
}
