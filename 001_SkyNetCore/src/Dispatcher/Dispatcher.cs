/*
 * Routes domain events, commands and queries to MediatR by wrapping each in a generic envelope
 * built at run time. The envelope's first type argument is the object's concrete class, not the
 * interface it was passed as, so MediatR resolves handlers registered for that concrete envelope
 * type. Events go out through Publish, which can reach several handlers; commands and queries go
 * through Send, which expects one handler and returns its result. The injected mediator is the
 * only state kept.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.NetCore.Dispatcher.Interfaces;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Net;

namespace Sky.NetCore.Dispatcher
{
    public class Dispatcher : IDispatcher
    {
        private readonly IMediator _mediator;

        public Dispatcher(IMediator mediator)
        {
            _mediator = mediator;
        }

        public async Task Dispatch(IEvent domainEvent)
        {
            // A null event is dropped with nothing published and no exception.
            if (domainEvent == null) return;

            // GetType gives the runtime class, so an event of class E yields EventEnvelope<E>, the
            // type its notification handlers must declare.
            var envelopeType = typeof(EventEnvelope<>).MakeGenericType(domainEvent.GetType());

            // CreateInstance passes the event to the envelope's constructor; the cast holds
            // because EventEnvelope implements INotification.
            var notification = (INotification)Activator.CreateInstance(envelopeType, domainEvent)!;

            if (notification == null) return;

            await _mediator.Publish(notification);
        }

        public async Task<Result<int, Error>> Dispatch(ICommand<Result<int, Error>> command, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Type arguments are the command's runtime class and the declared result: a command
            // class C implementing ICommand<Result<int, Error>> becomes CommandEnvelope<C,
            // Result<int, Error>>. A null command throws at GetType, unlike the event overload.
            Type[] typeArgs = { command.GetType(), typeof(Result<int, Error>) };
            var envelopeType = typeof(CommandEnvelope<,>).MakeGenericType(typeArgs);
            var request = (IRequest<Result<int, Error>>)Activator.CreateInstance(envelopeType, command)!;
            return await _mediator.Send(request, cancellationToken);
        }

        public async Task<Result<Guid, Error>> Dispatch(ICommand<Result<Guid, Error>> command, CancellationToken cancellationToken = default(CancellationToken))
        {
            Type[] typeArgs = { command.GetType(), typeof(Result<Guid, Error>) };
            var envelopeType = typeof(CommandEnvelope<,>).MakeGenericType(typeArgs);
            var request = (IRequest<Result<Guid, Error>>)Activator.CreateInstance(envelopeType, command)!;
            return await _mediator.Send(request, cancellationToken);
        }

        public async Task<Result<bool, Error>> Dispatch(ICommand<Result<bool, Error>> command, CancellationToken cancellationToken = default(CancellationToken))
        {
            Type[] typeArgs = { command.GetType(), typeof(Result<bool, Error>) };
            var envelopeType = typeof(CommandEnvelope<,>).MakeGenericType(typeArgs);
            var request = (IRequest<Result<bool, Error>>)Activator.CreateInstance(envelopeType, command)!;
            return await _mediator.Send(request, cancellationToken);
        }

        /// <summary>
        /// This batch overload returns the ResponseEnvelope unwrapped; the next one returns it
        /// inside a Result that can carry an Error instead.
        /// </summary>
        public async Task<ResponseEnvelope<TFeedback>> Dispatch<TFeedback>(IBatchCommand<ResponseEnvelope<TFeedback>> command, CancellationToken cancellationToken = default(CancellationToken))
        {
            Type[] typeArgs = { command.GetType(), typeof(ResponseEnvelope<TFeedback>) };
            var envelopeType = typeof(CommandEnvelope<,>).MakeGenericType(typeArgs);
            var request = (IRequest<ResponseEnvelope<TFeedback>>)Activator.CreateInstance(envelopeType, command)!;

            return await _mediator.Send(request, cancellationToken);
        }

        public async Task<Result<ResponseEnvelope<TFeedback>, Error>> Dispatch<TFeedback>(IBatchCommand<Result<ResponseEnvelope<TFeedback>, Error>> command, CancellationToken cancellationToken = default(CancellationToken))
        {
            Type[] typeArgs = { command.GetType(), typeof(Result<ResponseEnvelope<TFeedback>, Error>) };
            var envelopeType = typeof(CommandEnvelope<,>).MakeGenericType(typeArgs);
            var request = (IRequest<Result<ResponseEnvelope<TFeedback>, Error>>)Activator.CreateInstance(envelopeType, command)!;
            return await _mediator.Send(request, cancellationToken);
        }

        /// <summary>
        /// Queries use QueryEnvelope, whose second type argument is the whole Result, e.g.
        /// Result&lt;List&lt;T&gt;, Error&gt; when TData is List&lt;T&gt;.
        /// </summary>
        public async Task<Result<TData, Error>> Dispatch<TData>(IQuery<Result<TData, Error>> query, CancellationToken cancellationToken = default(CancellationToken))
        {
            Type[] typeArgs = { query.GetType(), typeof(Result<TData, Error>) };
            var envelopeType = typeof(QueryEnvelope<,>).MakeGenericType(typeArgs);
            var request = (IRequest<Result<TData, Error>>)Activator.CreateInstance(envelopeType, query)!;
            return await _mediator.Send(request, cancellationToken);
        }
    }
}
