/*
 * Base for tree-shaped entities that hold their own Id and a ParentId, with overridable names for
 * the database columns that store them. Domain events raised through PublishEvent collect in a
 * thread-safe queue and are read back through DomainEvents. That queue is excluded from the EF
 * mapping and from JSON.
 */
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using MassTransit;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Model.Interfaces;

namespace Sky.NetCore.Model;


public abstract class HierarchicalEntity : Entity {


    public const string DEFAULT_ID_FIELD       = "ID";
    public const string DEFAULT_PARENTID_FIELD = "ParentID";

    [NotMapped]
    [JsonIgnore]
    public IProducerConsumerCollection<IEvent> DomainEvents => _domainEvents;

    protected void PublishEvent(IEvent @event) => _domainEvents.Enqueue(@event);

    [NotMapped]
    [JsonIgnore]
    private readonly ConcurrentQueue<IEvent> _domainEvents = new();

    protected HierarchicalEntity(Id id, Id parentId) {
        ID = id;
        ParentId = parentId;
    }

    /// <summary>
    /// Uses MassTransit NewId, which produces sequential, time-ordered GUIDs.
    /// </summary>
    protected Guid NewIdGuid() {
        return NewId.NextGuid();
    }

    public Id ID { get; private set; }
    public Id ParentId { get; private set; }
    /// <summary>
    /// Level and IsChild have private setters, and the constructor leaves them at 0 and false.
    /// </summary>
    public int Level { get; private set; }
    public bool IsChild { get; private set; }

    public virtual string GetIdDatabaseField() {
        return DEFAULT_ID_FIELD;
    }

    public virtual string GetParentIdDatabaseField() {
        return DEFAULT_PARENTID_FIELD;
    }
}
