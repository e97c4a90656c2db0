/*
 * Marks an Entity as an aggregate root and adds no members of its own.
 */
namespace Sky.NetCore.Model
{
    using Interfaces;

    public class AggregateRoot : Entity, IAggregateRoot
    {
    }
}
