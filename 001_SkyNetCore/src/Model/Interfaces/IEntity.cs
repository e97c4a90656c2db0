/*
 * Gives each entity a thread-safe producer-consumer collection of its domain events.
 */
using System.Collections.Concurrent;

namespace Sky.NetCore.Model.Interfaces
{
    public interface IEntity
    {
        IProducerConsumerCollection<IEvent> DomainEvents { get; }
    }
}
