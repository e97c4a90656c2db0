/*
 * Handles a property-updated message for an already mapped property. The active Daltedex interface
 * is read through the read-only repository and the mapping for the property code is looked up.
 * UpdateProperty then applies the names and time zone to the mapped property id. Unknown or
 * inactive codes are refused rather than added, and neither a sync window nor a synced flag is
 * involved. Failures return a faulted task with the error text.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

/// <summary>
/// Renames a mapped property and sets its time zone through UpdateProperty.
/// </summary>
public static class PropertyUpdatedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<PropertyUpdatedMessage>>
    {
        /// <summary>
        /// Only read here; the writes happen inside UpdateProperty.
        /// </summary>
        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
        private readonly UpdateProperty _updateProperty;

        public Handler(IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo, UpdateProperty updateProperty)
        {
            _interfaceReadRepo = interfaceReadRepo;
            _updateProperty = updateProperty;
        }

        public Task Handle(EventEnvelope<PropertyUpdatedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;

            var interfaceValue = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            if (interfaceValue.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));

            var property = interfaceValue.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            // The inactive check comes first. For example, a mapping with IsActive false gives
            // InvalidEntityState, while a code with no mapping at all falls through to NotFound.
            if (property.HasValue && !property.Value.IsActive)
                return Task.FromException(new Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, "MappingCode").Message));
            if (property.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            // TimeZoneID is passed on as received, including null.
            var propertyInfo = new PropertyInfo
            {
                PropertyCode = request_.PropertyCode,
                PropertyName = request_.PropertyName,
                PropertyNameAlternate = request_.PropertyNameAlternate,
                TimeZoneID = request_.TimeZoneID
            };

            // The property id comes from the mapping, not from the message.
            var updateResult = _updateProperty.Handle(propertyInfo, property.Value.PropertyId);
            if (updateResult.IsFailure)
                return Task.FromException(new Exception(updateResult.Error.Message));

            // Success is a completed task; nothing is saved in this handler.
            return Task.FromResult(true);
        }
    }
}
