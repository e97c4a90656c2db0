namespace Sky.NetCore.Model.Interfaces;

/// <summary>Marker for domain and integration events, published through the dispatcher.</summary>
public interface IEvent
{
}

/// <summary>Marker for a command whose handler answers with TResult.</summary>
public interface ICommand<TResult>
{
}

/// <summary>Marker for a query whose handler answers with TResult.</summary>
public interface IQuery<TResult>
{
}

/// <summary>Marker for a command that answers per item with a ResponseEnvelope.</summary>
public interface IBatchCommand<TResult> : ICommand<TResult>
{
}

/// <summary>Marker for the root of an aggregate, the unit that repositories store.</summary>
public interface IAggregateRoot : IEntity
{
}
