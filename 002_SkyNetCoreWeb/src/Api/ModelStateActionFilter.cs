using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.Localization;
using Sky.NetCore.Exception;
using Sky.NetCore.Net;
using System.Text.RegularExpressions;

namespace Sky.NetCore.Web.Api;

// Used to return detailed error codes including learning, explanation, and solution for any binding operations such as strings to dates or to integers
// Otherwise, ModelState will just return a message about an invalid format (e.g. InvalidFormatException)
public class ModelStateActionFilter<T> : IActionFilter
{
    private readonly IStringLocalizer<T> stringLocalizer;

    public ModelStateActionFilter(IStringLocalizer<T> _stringLocalizer)
    {
        stringLocalizer = _stringLocalizer;
    }

    public void OnActionExecuted(ActionExecutedContext context)
    {
    }

    public void OnActionExecuting(ActionExecutingContext context)
    {
        // Runs before the action and stops it with a 400 envelope when model binding or validation
        // has left any errors.
        List<KeyValuePair<string, ModelStateEntry>> values = context.ModelState.ToList();

        // Skip the rest if no errors were captured in the model state
        if (values == null || values.Count == 0)
            return;

        // Extract and package any errors in the model state. Again, if none were captured in the model state, return.
        List<Error> errors = GetErrors(context.ModelState);
        // The entries may hold no errors, in which case the action runs as normal.
        if (errors.Count == 0)
            return;

        // Return the bad request response
        // Registered for all controllers; one that is not an ApiController<T> has no version to stamp.
        ApiController<T>? controller = context.Controller as ApiController<T>;
        ResponseEnvelope envelope = ResponseEnvelope.Error(errors, controller?.GetApiVersion() ?? 0);
        var response = new BadRequestObjectResult(envelope);
        context.Result = response;
    }

    private List<Error> GetErrors(ModelStateDictionary modelState)
    {
        List<Error> errors = new();
        if (modelState == null || modelState.IsValid)
            return errors;

        foreach (string key in modelState.Keys)
        {
            if (!modelState.ContainsKey(key))
                continue;

            ModelStateEntry entry = modelState[key];
            if (entry == null)
            {
                continue;
            }

            foreach (var error in entry.Errors)
            {
                // The inner exception usually holds the real cause, such as a parse failure, so
                // its message is preferred.
                if (error.Exception != null && error.Exception.InnerException != null)
                    errors.Add(new Error(ErrorType.Value, key, error.Exception.InnerException.Message, stringLocalizer));
                else if (error.Exception != null)
                    errors.Add(new Error(ErrorType.Value, key, error.Exception.Message, stringLocalizer));
                else if (string.IsNullOrWhiteSpace(error.ErrorMessage))
                {
                    Error e = Error.ValueInvalid(key);
                    e.StringLocalizer = stringLocalizer;
                    errors.Add(e);
                }
                else if (error.ErrorMessage.StartsWith("$$SERIALIZED$$||", StringComparison.Ordinal))
                    errors.Add(Error.Deserialize(error.ErrorMessage, stringLocalizer));
                else if (error.ErrorMessage.Contains('{') && error.ErrorMessage.Contains('}'))
                {
                    errors.Add(new Error(ErrorType.Value, key, error.ErrorMessage, stringLocalizer));
                }
                else
                {
                    // Turns the message into a template: the quoted raw value becomes '{0}' and
                    // the field name the next slot, e.g. "The value 'abc' is not valid for Age."
                    // becomes "The value '{0}' is not valid for '{1}'.".
                    string oldString;
                    string newString = error.ErrorMessage;
                    List<ExceptionKeyword> keywords = new();

                    // Detect and replace the 'property value' with keywords
                    if (entry.RawValue?.ToString() != null && error.ErrorMessage.Contains('\'' + entry.RawValue?.ToString() + '\''))
                    {
                        oldString = $"'{entry.RawValue }'";
                        newString = Regex.Replace(newString, Regex.Escape(oldString), $"'{{{keywords.Count}}}'");
                        keywords.Add(new ExceptionKeyword(entry.RawValue.ToString()));
                    }

                    // Detect and replace the 'property' with keywords
                    if (!string.IsNullOrEmpty(key) && newString.Contains(key))
                    {
                        // The quoted name is replaced first so it does not end up wrapped in two
                        // pairs of quotes once the bare name is replaced.
                        oldString = '\'' + key + '\'';
                        newString = Regex.Replace(newString, Regex.Escape(oldString), $"'{{{keywords.Count}}}'");
                        oldString = key ?? "";
                        newString = Regex.Replace(newString, @"(?<!\w)" + Regex.Escape(oldString) + @"(?!\w)", $"'{{{keywords.Count}}}'");
                        // The second argument marks this keyword as the property name, as distinct
                        // from the rejected value.
                        keywords.Add(new ExceptionKeyword(key, true));
                    }

                    errors.Add(new Error(ErrorType.Value, key, newString, keywords, stringLocalizer));
                }
            }
        }

        return errors;
    }
}
