/*
 * Handles a Daltedex unit-head sync notification by turning external codes into internal ids and
 * setting the head on the matching administrative unit. The public Handle finds the interface,
 * maps PropertyCode to a property and AdminUnitCode to an admin unit mapping under that property.
 * It then maps UnitHeadPropertyCode to a property and loads the employee by that property id and
 * the employee number. The collected values go into an AdminUnitInfo, which the second Handle
 * overload uses to load the unit and call UpdateUnitHead. Each failed lookup or update comes back
 * as a faulted Task carrying the error message rather than being thrown.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Specifications;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

 /// <summary>
 /// Static container whose nested Handler is the notification handler for unit-head messages.
 /// </summary>
 public static class AdminUnitHeadSyncEvent
    {
        public sealed class Handler : INotificationHandler<EventEnvelope<SyncMessages.AdminUnitHeadSyncMessage>>
        {

            /// <summary>
            /// Writable repository because UpdateUnitHead changes the loaded admin unit; it is
            /// assigned only in the constructor.
            /// </summary>
            private IRepository<Domain.AdminUnits.AdminUnit> _adminUnitRepo;

            private readonly IReadOnlyRepository<Domain.Employees.Employee> _employeeReadRepo;

            private readonly IReadOnlyRepository<Domain.Interfaces.Interface> _interfaceReadRepo;


            public Handler(IReadOnlyRepository<Domain.Interfaces.Interface> interfaceReadRepo, IReadOnlyRepository<Domain.Employees.Employee> employeeReadRepo
                , IRepository<Domain.AdminUnits.AdminUnit> adminUnitRepo)
            {
                _employeeReadRepo = employeeReadRepo;
                _interfaceReadRepo = interfaceReadRepo;
                _adminUnitRepo = adminUnitRepo;
            }
            /// <summary>
            /// Runs synchronously and returns an already completed Task; failures surface as
            /// Task.FromException, so an awaiting caller sees an Exception holding the Error
            /// message. The cancellation token is not consulted.
            /// </summary>
            public Task Handle(EventEnvelope<AdminUnitHeadSyncMessage> request, CancellationToken cancellationToken)
            {
                var request_ = request.Event;
                // Only an active Daltedex interface with a sync in progress counts: it must have
                // started and not yet ended. Outside that window every message fails as not found.
                var daltedexInterface = _interfaceReadRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex))
                                    .Where(x => x.SyncStartedOn != null && x.SyncEndedOn == null).TryFirst();

                if (daltedexInterface.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("Interface", nameof(Interface), InterfaceType.Daltedex).Message));

                // Takes the first property whose MappingCode equals PropertyCode, so duplicate
                // mapping codes resolve to whichever comes first.
                var daltedexPropertyMapping = daltedexInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();

                if (daltedexPropertyMapping.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", nameof(InterfaceProperty), request_.PropertyCode).Message));

                // The unit mapping is searched only under the matched property, so the same
                // AdminUnitCode mapped under another property is not found.
                var daltedexAdminUnitMapping = daltedexPropertyMapping.Value.InterfaceAdminUnits
                                             .Where(f => f.MappingCode == request_.AdminUnitCode).TryFirst();

                if (daltedexAdminUnitMapping.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("InterfaceAdminUnitMappings", nameof(InterfaceAdminUnitMappings), request_.AdminUnitCode).Message));


                Id? unitHeadEmployeeId = null;
                string? unitHeadEmployeeNumber = null;


                // The head's property is resolved separately from the unit's property, so the head
                // may belong to a different mapped property.
                var daltedexUnitHeadProperty = daltedexInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.UnitHeadPropertyCode).TryFirst();

                if (daltedexUnitHeadProperty.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("InterfaceProperty", nameof(InterfaceProperty), request_.UnitHeadPropertyCode).Message));


                // The employee key is property id plus employee number: a head code mapped to
                // property 7 with number "E1" looks up employee (7, "E1").
                var employee = _employeeReadRepo
                                            .Find(new EmployeePKSpecification(daltedexUnitHeadProperty.Value.PropertyId, request_.UnitHeadEmployeeNumber))
                                            .TryFirst();
                if (employee.HasNoValue)
                    return Task.FromException(new Exception(Error.NotFound("Employee", nameof(Employee),
                        $"{daltedexUnitHeadProperty.Value.PropertyId} - {request_.UnitHeadEmployeeNumber}").Message));

                // The head is recorded as the head property's id together with the employee number
                // from the loaded record, not the one in the message.
                unitHeadEmployeeId = daltedexUnitHeadProperty.Value.PropertyId;
                unitHeadEmployeeNumber = employee.Value.EmployeeNumber;

                var adminUnitInfo = new DTO.AdminUnitInfo
                {
                    PropertyId = daltedexPropertyMapping.Value.PropertyId,
                    UnitHeadEmployeeNumber = unitHeadEmployeeNumber,
                    UnitHeadPropertyId = unitHeadEmployeeId,
                    MappingCode = request_.AdminUnitCode
                };

                // The unit id comes from the interface mapping, not from the message.
                var result = Handle(daltedexAdminUnitMapping.Value.AdminUnitId, adminUnitInfo);
                if (result.IsFailure)
                    return Task.FromException(new Exception(result.Error.Message));

                return Task.FromResult(true);
            }

            /// <summary>
            /// Loads the unit with its positions by the unit's property id and internal id, calls
            /// UpdateUnitHead with the head fields, and passes its Error or value straight through;
            /// callers can use it directly with an already resolved id.
            /// </summary>
            public Result<bool, Error> Handle(Id adminUnitId, DTO.AdminUnitInfo adminUnitInfo)
            {
                var adminUnit = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(adminUnitInfo.PropertyId, adminUnitId)).TryFirst();

                var result = adminUnit.Value.UpdateUnitHead(adminUnitInfo.UnitHeadPropertyId, adminUnitInfo.UnitHeadEmployeeNumber);
                if (!result.IsSuccess)
                    return result.Error;

                return result.Value;
            }
        }
    }
