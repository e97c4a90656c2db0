using CSharpFunctionalExtensions;
using MediatR;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static partial class GetMyResultSections
{
    public sealed partial class Handler
        : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
    }
}
