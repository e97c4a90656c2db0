/*
 * Base for API controllers that wraps most replies in a ResponseEnvelope stamped with the
 * subclass's GetApiVersion value and sends it through EnvelopeResult with a chosen HTTP status.
 * Actions usually pass a service Task or Result to a FromTask or FromResult helper. The helper
 * awaits it and sends success to Ok and a carried Error to Failed, while a null task goes to
 * BadRequest. List results may first pass through a DevExtreme or default paginator, a DTO
 * converter, or both. Errors built or passed through here are given the controller's shared string
 * localizer before they are enveloped.
 */
using CSharpFunctionalExtensions;
using DevExtreme.AspNet.Data;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Sky.NetCore.Exception;
using Sky.NetCore.Net;
using Sky.NetCore.Web.Data.LoadOptions;
using Sky.NetCore.Web.Data.Pagination;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;

namespace Sky.NetCore.Web.Api;

/// <summary>
/// Each concrete subclass must implement GetApiVersion; the type argument picks the resource set
/// the injected IStringLocalizer&lt;T&gt; reads from.
/// </summary>
[ApiController]
public abstract class ApiController<TLocalization> : ControllerBase
{
    // localizer used to localize error names, explanations, and solutions. Note that body locialization is not done here, it is done in the model class
    protected readonly IStringLocalizer<TLocalization> stringLocalizer;
    /// <summary>
    /// Only the two-argument constructor sets this; with the other one it stays null, so a subclass
    /// that calls GetRequestHeader needs the two-argument form.
    /// </summary>
    protected readonly IHttpContextAccessor accessor;

    /// <summary>
    /// Exposed as an anonymous GET route and also called by every envelope-building helper below,
    /// so it runs once for each enveloped reply.
    /// </summary>
    [AllowAnonymous]
    [HttpGet("GetApiVersion")]
    public abstract int GetApiVersion();

    [DebuggerNonUserCode]
    protected ApiController(IStringLocalizer<TLocalization> _stringLocalizer)
    {
        stringLocalizer = _stringLocalizer;
    }

    [DebuggerNonUserCode]
    protected ApiController(IStringLocalizer<TLocalization> _stringLocalizer, IHttpContextAccessor _accessor)
    {
        stringLocalizer = _stringLocalizer;
        accessor = _accessor;
    }

    /// <summary>
    /// Lets clients check reachability without credentials; the reply is a success envelope whose
    /// data is true, sent at 200.
    /// </summary>
    [AllowAnonymous]
    [HttpGet("Ping")]
    public object Ping()
    {
        return Ok(true);
    }

    /// <summary>
    /// Values of any type reach this overload unless they are exactly a list of
    /// ResponseItem&lt;T&gt; or a ResponseEnvelope&lt;T&gt;, including paginated results and null.
    /// </summary>
    protected IActionResult Ok(object? result = null)
    {
        ResponseEnvelope resultEnvelope = ResponseEnvelope.Ok(result, GetApiVersion());

        return new EnvelopeResult(resultEnvelope, HttpStatusCode.OK);
    }

    /// <summary>
    /// Picked over the object overload only for a list of ResponseItem&lt;T&gt;, producing a typed
    /// envelope of per-item responses.
    /// </summary>
    protected IActionResult Ok<T>(List<ResponseItem<T>> result)
    {
        ResponseEnvelope<T> resultEnvelope = ResponseEnvelope<T>.Ok(result, GetApiVersion());

        return new EnvelopeResult(resultEnvelope, HttpStatusCode.OK);
    }

    /// <summary>
    /// Reuses an envelope built elsewhere but overwrites its ApiVersion with this controller's
    /// value before sending it at 200.
    /// </summary>
    protected IActionResult Ok<T>(ResponseEnvelope<T> envelope)
    {
        envelope.ApiVersion = GetApiVersion();
        return new EnvelopeResult(envelope, HttpStatusCode.OK);
    }

    /// <summary>
    /// Sends status 204 with an empty body; the payload argument is not written to the response.
    /// </summary>
    protected IActionResult NoContent(object? result = null)
    {
        return new NoContentResult();
    }

    /// <summary>
    /// The FromTask helpers that check for null answer a successful but null value with this 404.
    /// </summary>
    protected IActionResult NotFound()
    {
        Error error = Error.NotFound(stringLocalizer);
        ResponseEnvelope resultEnvelope = ResponseEnvelope.Error(error, GetApiVersion());

        return new EnvelopeResult(resultEnvelope, HttpStatusCode.NotFound);
    }

    /// <summary>
    /// Takes no arguments, so it hides only the parameterless ControllerBase.BadRequest; the
    /// FromTask helpers return it for a null task.
    /// </summary>
    protected IActionResult BadRequest()
    {
        Error error = Error.BadRequest(stringLocalizer);
        ResponseEnvelope resultEnvelope = ResponseEnvelope.Error(error, GetApiVersion());

        return new EnvelopeResult(resultEnvelope, HttpStatusCode.BadRequest);
    }

    protected IActionResult Failed(Error error)
    {
        error.StringLocalizer = stringLocalizer;
        ResponseEnvelope resultEnvelope = ResponseEnvelope.Error(error, GetApiVersion());

        // The main failing status could either be BadRequest or Internal Server Error. We want to display the failing status if there is only one error that includes an explicit HttpStatusCode.
        // The internal error in exception middle ware always sets the status
        HttpStatusCode status = HttpStatusCode.BadRequest;
        // For example, an Error whose HttpStatusCode is NotFound yields a 404 reply, while one
        // with no status falls back to 400.
        if (error.HttpStatusCode.HasValue)
            status = error.HttpStatusCode.Value;

        return new EnvelopeResult(resultEnvelope, status);
    }

    /// <summary>
    /// Every error gets the localizer and all of them go into one envelope.
    /// </summary>
    protected IActionResult Failed(List<Error> errors)
    {
        foreach (Error error in errors)
            error.StringLocalizer = stringLocalizer;
        ResponseEnvelope resultEnvelope = ResponseEnvelope.Error(errors, GetApiVersion());

        // The main failing status could either be BadRequest or Internal Server Error. We want to display the failing status if there is only one error that includes an explicit HttpStatusCode.
        HttpStatusCode status = HttpStatusCode.BadRequest;
        // With two errors the reply is 400 even if both carry NotFound.
        if (errors != null && errors.Count == 1 && errors[0].HttpStatusCode.HasValue)
            status = errors[0].HttpStatusCode.Value;

        return new EnvelopeResult(resultEnvelope, status);
    }

    /// <summary>
    /// Sends the caller's body with the error at exactly the given status, which is also recorded
    /// on the item; the error's own HttpStatusCode is not consulted.
    /// </summary>
    protected IActionResult Failed<T>(T body, Error error, HttpStatusCode status)
    {
        error.StringLocalizer = stringLocalizer;
        ResponseItem<T> responseItem = new(body, status, error);
        ResponseEnvelope resultEnvelope = ResponseEnvelope.Error(responseItem, GetApiVersion());

        return new EnvelopeResult(resultEnvelope, status);
    }

    /// <summary>
    /// The given status is used whatever status the listed errors carry.
    /// </summary>
    protected IActionResult Failed<T>(T body, List<Error> errors, HttpStatusCode status)
    {
        foreach (Error error in errors)
            error.StringLocalizer = stringLocalizer;
        ResponseItem<T> responseItem = new(body, status, errors);
        ResponseEnvelope resultEnvelope = ResponseEnvelope.Error(responseItem, GetApiVersion());

        return new EnvelopeResult(resultEnvelope, status);
    }

    /// <summary>
    /// Takes a prebuilt item, localizes each of its errors and derives the status by the same
    /// single-error rule as the list overload.
    /// </summary>
    protected IActionResult Failed<T>(ResponseItem<T> responseItem)
    {
        foreach (Error error in responseItem.Errors)
            error.StringLocalizer = stringLocalizer;
        ResponseEnvelope resultEnvelope = ResponseEnvelope.Error(responseItem, GetApiVersion());

        // The main failing status could either be BadRequest or Internal Server Error. We want to display the failing status if there is only one error that includes an explicit HttpStatusCode.
        HttpStatusCode status = HttpStatusCode.BadRequest;
        if (responseItem.Errors != null && responseItem.Errors.Count == 1 && responseItem.Errors[0].HttpStatusCode.HasValue)
            status = responseItem.Errors[0].HttpStatusCode.Value;

        return new EnvelopeResult(resultEnvelope, status);
    }

    [Description("Extract the returned data from the successful task, which could be any T such as int, bool, guid, or even list<something>, and return it in the ResponseData with Ok. For failed tasks, return the error response.")]
    protected async Task<IActionResult> FromTask<T>(Task<Result<T, Error>> task)
    {
        // The task is awaited first, so a pending dispatch is answered once it finishes; a faulted
        // or cancelled task throws here and reaches ErrorHandlerMiddleware as a 500.
        if (task == null)
            return BadRequest();
        await task;
        // Unlike the other value-returning helpers, a successful null value is not turned into
        // NotFound here; it goes to Ok as null data at 200.
        if (task.IsCompletedSuccessfully && task.Result.IsSuccess)
            return Ok(task.Result.Value);
        else if (task.IsCompletedSuccessfully)
            return Failed(task.Result.Error);
        else
            return BadRequest();
    }

    [Description("Extract the returned list from the successful task, and apply pagination and other load options.For failed tasks, return the error response.")]
    protected async Task<IActionResult> FromTask<TData>(Task<Result<List<TData>, Error>> task, DataSourceLoadOptionsBase loadOptions)
    {
        if (task == null)
            return BadRequest();
        await task;
        if (task.IsCompletedSuccessfully && task.Result.IsSuccess)
        {
            // A successful but null list means a missing resource, so the reply is 404 rather than
            // an empty page.
            if (task.Result.Value == null)
                return NotFound();

            // The load options are applied to the list in memory, so the full list must already be
            // loaded; only the resulting page is sent.
            DevextremePaginator<TData> paginator = new(task.Result.Value, loadOptions);
            PaginatedResult<TData> result = paginator.Paginate();

            return Ok(result);
        }
        else if (task.IsCompletedSuccessfully)
            return Failed(task.Result.Error);
        else
            return BadRequest();
    }
    
    [Description("Extract the returned list from the successful task, and apply default pagination and other load options.For failed tasks, return the error response.")]
    protected async Task<IActionResult> FromTask<TData>(Task<Result<List<TData>, Error>> task, BasicLoadOptions loadOptions)
    {
        if (task == null)
            return BadRequest();
        await task;
        if (task.IsCompletedSuccessfully && task.Result.IsSuccess)
        {
            if (task.Result.Value == null)
                return NotFound();

            DefaultPaginator<TData> paginator = new(task.Result.Value, loadOptions.PageIndex, loadOptions.PageSize);
            PaginatedResult<TData> result = paginator.Paginate();

            return Ok(result);
        }
        else if (task.IsCompletedSuccessfully)
            return Failed(task.Result.Error);
        else
            return BadRequest();
    }

    [Description("Extract the returned data from the successful task, which could be any T such as int, bool, or even list<something>, then transform it into the new DTO type using the delegate before return it in the ResponseData with Ok. For failed tasks, return the error response.")]
    protected async Task<IActionResult> FromTask<TData, TDto>(Task<Result<TData, Error>> task, Func<TData, TDto> dtoConverterDelegate)
    {
        if (task == null)
            return BadRequest();
        await task;
        if (task.IsCompletedSuccessfully && task.Result.IsSuccess)
        {
            if (task.Result.Value == null)
                return NotFound();

            // The converter receives the whole value in one call, so TData may itself be a
            // collection; no per-item mapping happens here.
            TDto returnList = dtoConverterDelegate(task.Result.Value);
            return Ok(returnList);
        }
        else if (task.IsCompletedSuccessfully)
            return Failed(task.Result.Error);
        else
            return BadRequest();
    }
    
    [Description("Extract the returned list from the successful task and transform it into new DTO type using the delegate. For failed tasks, return the error response.")]
    protected async Task<IActionResult> FromTask<TData, TDto>(Task<Result<List<TData>, Error>> task, Func<TData, TDto> dtoConverterDelegate)
    {
        if (task == null)
            return BadRequest();
        await task;
        if (task.IsCompletedSuccessfully && task.Result.IsSuccess)
        {
            if (task.Result.Value == null)
                return NotFound();

            // Select is lazy: the converter runs for each item only when the formatter enumerates
            // the sequence while the result executes, so any exception it throws surfaces then,
            // outside this method.
            IEnumerable<TDto> returnList = task.Result.Value.Select(i => dtoConverterDelegate(i));
            return Ok(returnList);
        }
        else if (task.IsCompletedSuccessfully)
            return Failed(task.Result.Error);
        else
            return BadRequest();
    }

    [Description("Extract the returned list from the successful task and transform it into new DTO type using the delegate, then apply pagination and other load options. For failed tasks, return the error response.")]
    protected async Task<IActionResult> FromTask<TData, TDto>(Task<Result<List<TData>, Error>> task, DataSourceLoadOptionsBase loadOptions, Func<TData, TDto> dtoConverterDelegate)
    {
        if (task == null)
            return BadRequest();
        await task;
        if (task.IsCompletedSuccessfully && task.Result.IsSuccess)
        {
            if (task.Result.Value == null)
                return NotFound();

            DevextremePaginator<TData> paginator = new(task.Result.Value, loadOptions);
            // The converter is passed to Paginate rather than applied first, so the load options
            // act on the original TData items and the page comes back as TDto.
            PaginatedResult<TDto> result = paginator.Paginate(dtoConverterDelegate);

            return Ok(result);
        }
        else if (task.IsCompletedSuccessfully)
            return Failed(task.Result.Error);
        else
            return BadRequest();
    }

    [Description("Extract the returned list from the successful task and transform it into new DTO type using the delegate, then apply default pagination and other load options. For failed tasks, return the error response.")]
    protected async Task<IActionResult> FromTask<TData, TDto>(Task<Result<List<TData>, Error>> task, BasicLoadOptions loadOptions, Func<TData, TDto> dtoConverterDelegate)
    {
        if (task == null)
            return BadRequest();
        await task;
        if (task.IsCompletedSuccessfully && task.Result.IsSuccess)
        {
            if (task.Result.Value == null)
                return NotFound();

            DefaultPaginator<TData> paginator = new(task.Result.Value, loadOptions.PageIndex, loadOptions.PageSize);
            PaginatedResult<TDto> result = paginator.Paginate(dtoConverterDelegate);

            return Ok(result);
        }
        else if (task.IsCompletedSuccessfully)
            return Failed(task.Result.Error);
        else
            return BadRequest();
    }

    [Description("Used in batch commands such as batch delete. It extracts the returned envelop as it is from the successful task, and return list of responses with summary success/failed countsFor failed tasks, return the error response.")]
    protected async Task<IActionResult> FromTask<T>(Task<ResponseEnvelope<T>> task)
    {
        if (task == null)
            return BadRequest();
        await task;
        if (task.IsCompletedSuccessfully)
        {
            // Only the errors inside each item change, by getting the localizer; the envelope is
            // otherwise passed on as the task built it.
            List<ResponseItem<T>>? responseList = task.Result.ResponseData;
            foreach(ResponseItem<T> response in responseList)
            {
                response.Errors.ForEach(error => error.StringLocalizer = stringLocalizer);
            }
            // Resolves to the envelope overload, which restamps ApiVersion and replies 200 even
            // when some items failed.
            return Ok(task.Result);
        }
        else
            return BadRequest();
    }

    /// <summary>
    /// Synchronous counterpart of the single-value FromTask: success goes to Ok and failure to
    /// Failed, with no null check on the value.
    /// </summary>
    protected IActionResult FromResult<T>(Result<T, Error> result)
    {
        if (result.IsSuccess)
            return Ok(result.Value);
        else
            return Failed(result.Error);
    }

    /// <summary>
    /// A plain Result carries a string error, so failure goes to ControllerBase.BadRequest(object):
    /// a 400 whose body is the bare string, with no envelope and no localization.
    /// </summary>
    protected IActionResult FromResult<T>(Result<T> result)
    {
        if (result.IsSuccess)
            return Ok(result.Value);
        else
            return BadRequest(result.Error);
    }

    /// <summary>
    /// Success yields an envelope with null data at 200; failure is handled the same way as in the
    /// overload above.
    /// </summary>
    protected IActionResult FromResult(Result result)
    {
        if (result.IsSuccess)
            return Ok();
        else
            return BadRequest(result.Error);
    }

    /// <summary>
    /// Returns null when the header is absent; when it holds several values, the cast joins them
    /// into one comma-separated string.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    protected string? GetRequestHeader(string key)
    {
        if (accessor.HttpContext.Request.Headers.ContainsKey(key))
        {
            return (string?)accessor.HttpContext.Request.Headers[key];
        }

        return null;
    }
}
