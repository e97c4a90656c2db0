/*
 * Wraps a domain event as a MediatR notification typed by the event's concrete class, so handlers
 * subscribe per event type.
 */
using MediatR;
using Sky.NetCore.Model.Interfaces;

namespace Sky.NetCore.Dispatcher
{
    public class EventEnvelope<TEvent> : INotification where TEvent : IEvent
    {
        public TEvent Event { get; }     
        
        public EventEnvelope(TEvent domainEvent)
        {
            Event = domainEvent;  
        }
    }   
}
