/*
 * Recomputes the nested-set left and right extents and the node levels for every AdminUnit of one
 * property when a RebuildNestedSetForUpdate event arrives. RecalculateNestedSets loads the
 * property's units once and walks the parent links depth first, recording each visit as a
 * TemporaryAdminUnitView. Only after the walk does it write the numbers back onto the loaded
 * entities through UpdateNestedSet. The walk uses no recursion: the open views (those with no
 * RightExtent) act as the stack, and parentId holds the unit whose children are being searched.
 */
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.DomainEvent;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using CSharpFunctionalExtensions;
using MediatR;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents;

public static class RebuildNestedSetForUpdateHandler
{
    public sealed class Handler : INotificationHandler<EventEnvelope<RebuildNestedSetForUpdate>>
    {
        #region Props

        private IRepository<AdminUnit> _adminUnitRepo;

        #endregion

        #region Ctor

        public Handler(IRepository<AdminUnit> adminUnitRepo)
        {
            _adminUnitRepo = adminUnitRepo;
        }

        #endregion

        public Task Handle(EventEnvelope<RebuildNestedSetForUpdate> request, CancellationToken cancellationToken)
        {
            var request_ = request.Event;

            var rebuildNestedSetsResult = RecalculateNestedSets(request_.PropertyId);

            // A failure here would return a completed task carrying the Error, not a faulted task
            // as in the level sync handlers.
            if (rebuildNestedSetsResult.IsFailure) return Task.FromResult(rebuildNestedSetsResult.Error);

            return Task.FromResult(true);
        }

        #region  Helper

        public Result<bool, Error> RecalculateNestedSets(Id propertyId)
        {
            int? localLatestId;
            // All of the property's units are held in memory, and every later search runs over
            // this list instead of the repository.
            var allUnits = _adminUnitRepo.Find(new AdminUnitPKSpecification(propertyId)).ToList();
            var tempAdminUnitViews = new List<TemporaryAdminUnitView>();

            Id? parentId = null;

            // counter is the next extent number to hand out. It rises by one on each open and each
            // close, so n units end up with extents 1 to 2n.
            int counter = 1;
            int? latestId;
            int nodeLevel;

            latestId = null;
            // localTempId numbers the views in the order they are created. latestId keeps the last
            // number seen, so each pass can tell whether it opened a new view.
            int localTempId = 0;
            localLatestId = null;

            while (true)
            {
                localLatestId = null;

                // The filter below compares null parents as 0, so a null parentId selects the root
                // units. The first of the matching units that has no view yet is picked as the
                // next one to open.
                AdminUnit? unitWithNoViewInTemp = null;

                // bring all unit that has this parentId it and find one 
                var unitsWithParentId =
                    allUnits.Where(i => (i.ParentAdminUnitId == null ? 0 : i.ParentAdminUnitId)
                                        == (parentId == null ? 0 : parentId)).ToList();

                foreach (var unitWithParentId in unitsWithParentId)
                {
                    if (!(tempAdminUnitViews.Exists(x => x.UnitID == unitWithParentId.AdminUnitId)))
                    {
                        unitWithNoViewInTemp = unitWithParentId;
                        break;
                    }
                }

                // The picked unit is opened with the current counter as its LeftExtent.
                if (unitWithNoViewInTemp != null)
                {
                    localTempId++;
                    var t = new TemporaryAdminUnitView()
                    {
                        Id = Id.Of(localTempId),
                        UnitID = unitWithNoViewInTemp.AdminUnitId,
                        LeftExtent = counter,
                    };

                    tempAdminUnitViews.Add(t);
                }

                // If the newest view id moved, this pass opened a view. counter advances, and the
                // next pass searches that unit's children.
                localLatestId = localTempId;
                var localLatestIdOrZero = localLatestId ?? 0;
                var latestIdOrZero = latestId ?? 0;
                // If no view was created, the ids are equal and localLatestId becomes null. For an
                // empty property, the first pass compares 0 with 0 and so goes straight to the
                // close branch.
                if (localLatestIdOrZero == latestIdOrZero) { localLatestId = null; }
                else
                {
                    latestId = localLatestId;
                    counter++;
                }

                // No unvisited child remained. The most recently opened view that is still open
                // gets RightExtent = counter, and the search moves up to its unit's parent so that
                // siblings are tried next. When no open view is left, the walk ends. For a root A
                // with children B and C: A gets 1, B 2, B closes at 3, C 4, C closes at 5, A
                // closes at 6.
                if (localLatestId is null)
                {
                    var item = tempAdminUnitViews
                        .Where(i => i.RightExtent == null)
                        .OrderByDescending(x => x.Id)
                        .FirstOrDefault();
                    if (item is not null)
                        localLatestId = item.Id;

                    if (localLatestId is null)
                    {
                        break;
                    }

                    foreach (var i in tempAdminUnitViews)
                    {
                        int? viewId = i.Id;
                        if (viewId == localLatestId)
                            i.RightExtent = counter;
                    }

                    counter = counter + 1;
                    Id unitIdSearchKey = tempAdminUnitViews.Find(x => (x.Id == localLatestId))!.UnitID;

                    parentId = allUnits.Where(i => i.AdminUnitId == unitIdSearchKey).FirstOrDefault()!.ParentAdminUnitId;
                }
                else
                    parentId = tempAdminUnitViews.Find(x => (x.Id == localLatestId))!.UnitID;
            }

            // The views are in visiting order, so a parent's entity is updated before its children
            // read its NodeLevel. Units whose parent is not in this property's list get level 1.
            foreach (var i in tempAdminUnitViews)
            {
                var entity = allUnits.Where(k => k.AdminUnitId == i.UnitID).FirstOrDefault();
                if (entity != null)
                {
                    var parentEntity = allUnits.Where(k => k.AdminUnitId == entity.ParentAdminUnitId).FirstOrDefault();

                    nodeLevel = parentEntity == null ? 1 : parentEntity.NestedSet.NodeLevel + 1;

                    entity.UpdateNestedSet(i.LeftExtent.Value, i.RightExtent.Value, nodeLevel);
                }
            }

            Result<bool, Error> result = true;
            return result;
        }
        #endregion

        #region TemporaryAdminUnitView

        /// <summary>
        /// Working record for one visited unit: Id is its visit order, UnitID is the AdminUnit, and
        /// the extents stay null until the walk assigns them.
        /// </summary>
        class TemporaryAdminUnitView
        {
            public Id? Id { get; set; } = null!;

            public Id? UnitID { get; set; } = null!;

            public int? LeftExtent { get; set; }

            public int? RightExtent { get; set; }
        }
        #endregion
    }
}
