/*
 * Abstract aggregate base that gives collection types a property id, a collection id and a name,
 * plus an alternate name that only subclasses can set. NotMapped keeps Entity Framework from
 * mapping this base type itself.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Sky.WelleRio.Domain.SystemCollections;

[NotMapped]
public abstract class CollectionBase : AggregateRoot
{
    public Id PropertyId { get; private set; } = null;
    public Id CollectionId { get; private set; } = null;

    [MaxLength(50)]
    public string CollectionName { get; protected set; } = null;

    /// <summary>
    /// The name is stored exactly as given, with no trimming and no blank check.
    /// </summary>
    public CollectionBase(Id propertyId, Id collectionId, string collectionName)
    {
        PropertyId = propertyId;
        CollectionId = collectionId;
        CollectionName = collectionName;
    }

    [MaxLength(50)]
    public string CollectionNameAlternate { get; protected set; }
}
