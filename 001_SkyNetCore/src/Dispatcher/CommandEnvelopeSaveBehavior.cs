using CSharpFunctionalExtensions;
using MediatR;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.NetCore.Dispatcher
{
    /// <summary>
    /// The one place that saves a command's changes: after the handler of a CommandEnvelope
    /// returns a successful Result, the unit of work saves; after a failure nothing is saved.
    /// Other requests (queries) pass through untouched.
    /// </summary>
    public class CommandEnvelopeSaveBehavior<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse>
        where TRequest : notnull
    {
        private readonly IUnitOfWork _unitOfWork;

        public CommandEnvelopeSaveBehavior(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next, CancellationToken cancellationToken)
        {
            var response = await next();

            var isCommand = request.GetType().IsGenericType && request.GetType().GetGenericTypeDefinition() == typeof(CommandEnvelope<,>);
            if (isCommand && response is IResult { IsSuccess: true })
                await _unitOfWork.SaveChangesAsync(cancellationToken);

            return response;
        }
    }
}
