/*
 * Base class for entities that queues domain events raised by subclasses and supplies new Guid ids
 * from MassTransit's NewId.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations.Schema;
using MassTransit;
using Newtonsoft.Json;
using Sky.NetCore.Model.Interfaces;

namespace Sky.NetCore.Model
{
    public abstract class Entity : IEntity
    {
        [NotMapped]
        [JsonIgnore]
        public IProducerConsumerCollection<IEvent> DomainEvents
        {
            get => _domainEvents;
        }        
        
        [NotMapped]
        [JsonIgnore]
        private readonly ConcurrentQueue<IEvent> _domainEvents = new ConcurrentQueue<IEvent>();

        protected void PublishEvent(IEvent @event)
        {
            _domainEvents.Enqueue(@event);
        }

        protected Guid NewIdGuid()
        {
            return NewId.NextGuid();
        }
    }
}
