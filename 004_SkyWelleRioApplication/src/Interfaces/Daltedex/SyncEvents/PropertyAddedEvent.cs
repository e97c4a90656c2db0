/*
 * Handles a notice that a property was added on the Daltedex side. It finds the active Daltedex
 * interface with its properties, rejects a property code that is already mapped there, creates the
 * property through AddProperty, and then links the new property id to the interface under that
 * code. Each failure is returned as a faulted Task carrying the error message rather than thrown.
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

public static class PropertyAddedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<PropertyAddedMessage>>
    {
        private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;
        private readonly IRepository<Domain.Interfaces.Interface> _interfaceRepo;

        private readonly AddProperty _addProperty;
        public Handler(IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo,
            IRepository<Domain.Interfaces.Interface> interfaceRepo,
            AddProperty addProperty)
        {
            _addProperty = addProperty;
            _interfaceRepo = interfaceRepo;
            _interfaceReadRepo = interfaceReadRepo;
        }

        public Task Handle(EventEnvelope<PropertyAddedMessage> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;
            // Looks up the Daltedex interface through the writable repository, so the interface it
            // returns is the one whose property list is changed further down.
            var interfaceOpt = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();

            if(interfaceOpt.HasNoValue)
                return Task.FromException(new Exception(Error.NotFound("Interface","Interface", InterfaceType.Daltedex).Message));

            // A property code already used as a MappingCode stops the handler before AddProperty
            // runs, so no property is created for it.
            if (interfaceOpt.Value.InterfaceProperties.Where(f=> f.MappingCode == request_.PropertyCode).TryFirst().HasValue)
                return Task.FromException(new Exception(Error.ValueAlreadyExist("InterfaceProperty", request_.PropertyCode, "MappingCode").Message));

            var propertyInfo = new PropertyInfo
            {
                PropertyCode = request_.PropertyCode,
                PropertyName = request_.PropertyName,
                PropertyNameAlternate = request_.PropertyNameAlternate

            };

            // The property is created before the interface is changed, because its PropertyId is
            // what AddInterfaceProperty links.
            var propertyHandlerResult = _addProperty.Handle(propertyInfo);

            if (propertyHandlerResult.IsFailure)
                return Task.FromException(new Exception(propertyHandlerResult.Error.Message));

            // Stores the incoming code as the mapping for the new PropertyId; later messages with
            // the same code are rejected by the check above.
            var interfacePropertyResult = interfaceOpt.Value
                .AddInterfaceProperty(propertyHandlerResult.Value.PropertyId, request_.PropertyCode);

            if (interfacePropertyResult.IsFailure)
                return Task.FromException(new Exception(interfacePropertyResult.Error.Message));

             // The Task completes successfully; callers awaiting it as a plain Task never see the
             // true value.
             return Task.FromResult(true);
        }
    }
}
