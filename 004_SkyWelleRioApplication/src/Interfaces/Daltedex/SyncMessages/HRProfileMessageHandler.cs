/*
 * Routes an incoming envelope to a typed event. Handle finds a class in the executing assembly
 * whose simple name is DetailType plus "Message", deserializes Detail.Message into that class with
 * Newtonsoft.Json, and passes the result to the injected IDispatcher. Handle never reads Source,
 * Id, Time or Metadata.
 */
using Newtonsoft.Json;
using Sky.NetCore.Dispatcher.Interfaces;
using Sky.NetCore.Model.Interfaces;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;

public class HRProfileMessageHandler
{
    private readonly IDispatcher _dispatcher;

    public HRProfileMessageHandler(IDispatcher dispatcher)
    {
        _dispatcher = dispatcher;
    }

    public Task Handle(HRProfileMessageBase request)
    {
        var assembly = Assembly.GetExecutingAssembly();

        // Matching ignores namespace and takes the first hit; for example, DetailType "GradeAdded"
        // selects GradeAddedMessage. GetTypes scans the whole assembly on every call.
        var messageNotificationType = assembly.GetTypes().FirstOrDefault(t => t.Name == $"{request.DetailType}Message");

        if (messageNotificationType != null)
        {
            // Message is turned back into text with ToString and parsed again, so it must print as
            // JSON; if the matched type does not implement IEvent, the cast throws.
            var notification = (IEvent)JsonConvert.DeserializeObject(request.Detail.Message.ToString(), messageNotificationType)!;
            return _dispatcher.Dispatch(notification);
        }
        else
        {
            // An unknown DetailType returns a faulted task instead of throwing, so the caller sees
            // the InvalidOperationException only when it awaits.
            return Task.FromException(new InvalidOperationException());
        }
    }
}

public class HRProfileMessageBase
{
    public string Source { get; set; } = null!;

    public string DetailType { get; set; } = null!;

    public string Id { get; set; } = null!;

    public DateTime Time { get; set; }

    public Detail Detail { get; set; } = null!;
}

public class Detail
{
    public object Message { get; set; } = null!;

    public Metadata Metadata { get; set; } = null!;
}

public class Metadata
{
    public string Version { get; set; } = null!;

    public string MessageGroupId { get; set; } = null!;
}
