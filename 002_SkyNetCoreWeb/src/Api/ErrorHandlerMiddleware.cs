/*
 * Catches any exception thrown further down the request pipeline and answers with a JSON error
 * envelope at status 500. Only exceptions from components registered after it reach the catch. The
 * version stamped on the envelope is fixed when the middleware is constructed.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Localization;
using Sky.NetCore.Exception;
using Sky.NetCore.Net;
using System.Text.Json;

namespace Sky.NetCore.Web.Api;

public class ErrorHandlerMiddleware
{
    private readonly RequestDelegate _next;
    private readonly int _apiVersion;
    private readonly IStringLocalizer _stringLocalizer;
    private readonly IHostEnvironment _env;

    public ErrorHandlerMiddleware(RequestDelegate next, int apiVersion, IStringLocalizer stringLocalizer, IHostEnvironment env)
    {
        _next = next;
        _apiVersion = apiVersion;
        _stringLocalizer = stringLocalizer;
        _env = env;
    }

    public async Task Invoke(HttpContext context)
    {
        try
        {
            await _next(context);
        }
        catch (System.Exception exception)
        {
            var response = context.Response;
            response.ContentType = "application/json";

            // Production replies always say "Internal server error" and omit the source; elsewhere
            // the reply carries "Exception: " plus the exception's own message and its Source.
            string errorMessage = _env.IsProduction() ? "Internal server error" : "Exception: " + exception.Message;
            string? errorSource = _env.IsProduction() ? null : exception.Source;

            Error error = Error.InternalServerError(errorMessage, errorSource);
            ResponseEnvelope envelope = ResponseEnvelope.Error(error, _apiVersion);
            // Serialized here by hand because no MVC formatter is in play at this point in the
            // pipeline; the web defaults give the same camel-case names as the formatter's replies.
            string result = JsonSerializer.Serialize(envelope, new JsonSerializerOptions(JsonSerializerDefaults.Web));


            context.Response.ContentType = "application/json";
            // Set explicitly because no MVC result runs on this path to set the status.
            context.Response.StatusCode = 500;
            await response.WriteAsync(result);
        }
    }
}
