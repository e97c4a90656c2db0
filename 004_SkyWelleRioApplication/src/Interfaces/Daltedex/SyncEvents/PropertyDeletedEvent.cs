/*
 * Handles a property-deleted message by finding the active Daltedex interface, the mapping for the
 * message's property code, and the mapped property. It then removes the mapping from the interface
 * and the property from its repository. A failed lookup or unmap returns a faulted task carrying
 * the error message instead of throwing. Unlike the per-item sync events, no open sync window is
 * required.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

/// <summary>
/// Deletes a mapped property and removes its mapping. Nothing here deletes what the property
/// still holds, so a property that still holds mapped units, positions or other rows is refused
/// and nothing is deleted.
/// </summary>
public static class PropertyDeletedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<PropertyDeletedMessage>>
    {
        private readonly IRepository<Domain.Interfaces.Interface> _interfaceRepo;
        private readonly IRepository<Property> _propertyRepo;

        public Handler(IRepository<Domain.Interfaces.Interface> interfaceRepo, IRepository<Property> propertyRepo)
        {
            _interfaceRepo = interfaceRepo;
            _propertyRepo = propertyRepo;
        }

        public Task Handle(EventEnvelope<PropertyDeletedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;

            // TryFirst yields a Maybe; if several active Daltedex interfaces match, only the first
            // is used.
            var interfaceValue = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            if (interfaceValue.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));

            // The message's code is matched against MappingCode; for example, code "H01" with no
            // such mapping ends in a NotFound for InterfaceProperty.
            var propertyMapping = interfaceValue.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            if (propertyMapping.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            var property = _propertyRepo.Find(new PropertyPkWithPreferencesSpecification(propertyMapping.Value.PropertyId)).TryFirst();
            if (property.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Property", "Property", propertyMapping.Value.PropertyId).Message));

            // Unmapping comes before Remove, so a refused unmap leaves the property in place.
            var unmapResult = interfaceValue.Value.RemoveInterfaceProperty(propertyMapping.Value.PropertyId, request_.PropertyCode);
            if (unmapResult.IsFailure)
                return Task.FromException(new Exception(unmapResult.Error.Message));

            _propertyRepo.Remove(property.Value);

            // A completed task signals success; this handler itself does not save.
            return Task.FromResult(true);
        }
    }
}
