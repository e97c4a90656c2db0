/*
 * Activates an administrative unit named by a Daltedex sync message, together with every unit
 * nested inside it. The handler finds the active Daltedex interface, picks the interface property
 * whose mapping code matches the message, and uses that property's admin unit mappings to turn the
 * external unit code into an admin unit id. It loads that unit and calls Activate on it. It then
 * activates each unit whose nested-set extents lie strictly inside the unit's extents. Each lookup
 * failure comes back as a faulted task carrying the error message, not as a thrown exception.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.WelleRio.Domain.Grades.Specifications;
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class AdminUnitActivatedEvent
{
    public sealed class Handler : INotificationHandler<EventEnvelope<AdminUnitActivatedMessage>>
    {
        private readonly IRepository<AdminUnit> _adminUnitRepo;
        private readonly IRepository<Domain.Interfaces.Interface> _interfaceRepo;
        public Handler(IRepository<AdminUnit> adminUnitRepo, IRepository<Domain.Interfaces.Interface> interfaceRepo)
        {
            _adminUnitRepo = adminUnitRepo;
            _interfaceRepo = interfaceRepo;
        }

        public Task Handle(EventEnvelope<AdminUnitActivatedMessage> request, CancellationToken cancellationToken)
        {
            AdminUnitActivatedMessage request_ = request.Event;

            Maybe<Domain.Interfaces.Interface> mInterface = _interfaceRepo.Find(new ActiveInterfaceByTypeWithPropertiesSpecification(InterfaceType.Daltedex)).TryFirst();
            // A faulted task is returned instead of throwing, so the caller only sees the error
            // when it awaits the task.
            if (mInterface.HasNoValue) return Task.FromException(new System.Exception(Error.NotFound("Interface", "Interface", InterfaceType.Daltedex).Message));

            Maybe<InterfaceProperty> mProperty = mInterface.Value.InterfaceProperties.Where(f => f.MappingCode == request_.PropertyCode).TryFirst();
            // The inactive check comes before the not-found check, so a property that exists but
            // is inactive gives an invalid-state error rather than not-found.
            if (mProperty.HasValue && !mProperty.Value.IsActive) return Task.FromException(new System.Exception(Error.InvalidEntityState("InterfaceProperty", request_.PropertyCode, "MappingCode").Message));
            if (mProperty.HasNoValue) return Task.FromException(new System.Exception(Error.NotFound("InterfaceProperty", "InterfaceProperty", request_.PropertyCode).Message));

            // The mapping translates the external admin unit code into the internal AdminUnitId
            // used by the repository query below.
            Maybe<InterfaceAdminUnitMappings> mAdminUnitMappings = mProperty.Value.InterfaceAdminUnits.Where(f => f.MappingCode == request_.AdminUnitCode).TryFirst();
            if (mAdminUnitMappings.HasNoValue) return Task.FromException(new System.Exception(Error.NotFound("InterfaceAdminUnitMappings", "InterfaceAdminUnitMappings", request_.AdminUnitCode).Message));

            AdminUnit adminUnit = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(mProperty.Value.PropertyId, mAdminUnitMappings.Value.AdminUnitId)).FirstOrDefault();
            if (adminUnit == null) return Task.FromException(new System.Exception(Error.NotFound("AdminUnit", "AdminUnit", request_.AdminUnitCode).Message));
            adminUnit.Activate();

            // Nested-set containment uses strict comparisons, so the unit itself is excluded. For
            // a unit with extents 2..9, a child at 3..4 is activated, but a sibling at 10..11 is
            // not.
            var descendants = _adminUnitRepo.Find(new AdminUnitWithPositionsSpecification(mProperty.Value.PropertyId))
                                            .Where(u => u.NestedSet.LeftExtent > adminUnit.NestedSet.LeftExtent && u.NestedSet.RightExtent < adminUnit.NestedSet.RightExtent)
                                            .ToList();
            foreach (var u in descendants) { u.Activate(); }
            // A completed task signals success to the notification publisher.
            return Task.FromResult(true);
        }

    }
}
