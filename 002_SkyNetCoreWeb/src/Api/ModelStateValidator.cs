/*
 * Builds the invalid-model reply from only the first model-state entry that has an error,
 * deserializing that entry's first message into an Error and sending it at 400. At least one entry
 * must hold an error, or First throws.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Sky.NetCore.Exception;
using Sky.NetCore.Net;
using System.Net;

namespace Sky.NetCore.Web.Api;

//https://learn.microsoft.com/en-us/aspnet/core/mvc/controllers/routing?view=aspnetcore-6.0#ivalidatemodelstateactionfilter
public class ModelStateValidator
{
    public static IActionResult ValidateModelState(ActionContext context)
    {
        (string? key, ModelStateEntry? val) = context.ModelState.First(x => x.Value.Errors.Count > 0);
        string? err = val.Errors.First().ErrorMessage;

        Error error = Error.Deserialize(err!);
        ResponseEnvelope resultEnvelope = ResponseEnvelope.Error(error);
        return new EnvelopeResult(resultEnvelope, HttpStatusCode.BadRequest);
    }
}
