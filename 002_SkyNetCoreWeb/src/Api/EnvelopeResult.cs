/*
 * Pairs a ResponseEnvelope with an HTTP status and, when MVC executes it, hands both to an
 * ObjectResult, so the configured output formatter writes the envelope as the body.
 */
using Microsoft.AspNetCore.Mvc;
using Sky.NetCore.Net;
using System.Net;

namespace Sky.NetCore.Web.Api;

public sealed class EnvelopeResult : IActionResult
{
    private readonly ResponseEnvelope _envelope;
    private readonly int _statusCode;

    public EnvelopeResult(ResponseEnvelope envelope, HttpStatusCode statusCode)
    {
        _envelope = envelope;
        _statusCode = (int)statusCode;
    }

    Task IActionResult.ExecuteResultAsync(ActionContext context)
    {
        ObjectResult objectResult = new ObjectResult(_envelope)
        {
            StatusCode = _statusCode,
        };

        return objectResult.ExecuteResultAsync(context);
    }
}
