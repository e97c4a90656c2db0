using CSharpFunctionalExtensions;

using MediatR;

using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Resources;

using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static partial class GetMyResultSections
{
    public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
    {
    }
}
