using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

/// <summary>
/// Sync handler that updates a mapped property, or adds the property and its mapping when the code
/// is unknown, and then marks the property as synced.
/// </summary>
public static class PropertySyncEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<PropertySyncMessage>>
    {
        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
        private readonly IRepository<Domain.Interfaces.Interface> _interfaceRepo;
        private readonly AddProperty _addProperty;
        private readonly UpdateProperty _updateProperty;

        public Handler(IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo,
            IRepository<Domain.Interfaces.Interface> interfaceRepo,
            AddProperty addProperty,
            UpdateProperty updateProperty)
        {
            _interfaceReadRepo = interfaceReadRepo;
            _interfaceRepo = interfaceRepo;
            _addProperty = addProperty;
            _updateProperty = updateProperty;
        }

        /// <summary>
        /// As in the other sync events, only an active Daltedex interface that has started a sync
        /// and not ended it is accepted.
        /// </summary>
        public Task Handle(EventEnvelope<PropertySyncMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;

            var daltedexInterface = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex))
                                .Where(x => x.SyncStartedOn != null && x.SyncEndedOn == null).TryFirst();
            if (daltedexInterface.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));

            var propertyInfo = new PropertyInfo
            {
                PropertyCode = request_.PropertyCode,
                PropertyName = request_.PropertyName,
                PropertyNameAlternate = request_.PropertyNameAlternate,
                TimeZoneID = request_.TimeZoneID
            };

            var propertyMapping = daltedexInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();

            Result<Property, Error> property;
            if (propertyMapping.HasValue)
            {
                property = _updateProperty.Handle(propertyInfo, propertyMapping.Value.PropertyId);
                if (property.IsFailure)
                    return Task.FromException(new Exception(property.Error.Message));
            }
            else
            {
                property = _addProperty.Handle(propertyInfo);
                if (property.IsFailure)
                    return Task.FromException(new Exception(property.Error.Message));

                // The time zone sits in the preferences the new property was created with.
                if (propertyInfo.TimeZoneID != null)
                    property.Value.UpdatePropertyTimeZoneID(propertyInfo.TimeZoneID);

                // The mapping is added on the interface read through the writable repository, so
                // it is saved with the property.
                var interfaceToUpdate = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
                var mappingResult = interfaceToUpdate.Value.AddInterfaceProperty(property.Value.PropertyId, request_.PropertyCode);
                if (mappingResult.IsFailure)
                    return Task.FromException(new Exception(mappingResult.Error.Message));
            }

            property.Value.SetSynced();

            return Task.FromResult(true);
        }
    }
}
