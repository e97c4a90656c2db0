/*
 * Assigns nested-set extents to an admin unit that has been added, in reaction to a
 * RebuildNestedSetForAdd event. Handle passes the event's unit to RecalculateNestedSets. A unit
 * without a parent is placed as a new root after every existing extent of its property. Otherwise
 * a gap of two is opened at the parent's right extent by shifting the extents at or beyond it, and
 * the unit is placed in that gap one level below the parent.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AdminUnits.DomainEvent;
using Sky.WelleRio.Domain.AdminUnits.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static class RebuildNestedSetForAddHandler
    {
        #region Handler
        public sealed class Handler : INotificationHandler<EventEnvelope<RebuildNestedSetForAdd>>
        {
            /// <summary>
            /// Used only to find the existing extents and the parent; the nodes that get shifted
            /// come from the writable repository below.
            /// </summary>
            private readonly IReadOnlyRepository<AdminUnit> _adminUnitReadRepo;

            private IRepository<AdminUnit> _adminUnitRepo;

            /*****************************************************************************************
             * ctor
             ****************************************************************************************/
            public Handler(IReadOnlyRepository<AdminUnit> adminUnitReadRepo,
                           IRepository<AdminUnit> adminUnitRepo)
            {
                _adminUnitReadRepo = adminUnitReadRepo;
                _adminUnitRepo = adminUnitRepo;
            }
            /*****************************************************************************************
            * Handler
            ****************************************************************************************/
            public Task Handle(EventEnvelope<RebuildNestedSetForAdd> request,
                                     CancellationToken cancellationToken)
            {

                var @event = request.Event;
                // A failed result is raised to the publisher as a faulted task.
                var result = RecalculateNestedSets(@event.AdminUnit);

                if (result.IsFailure)
                    return Task.FromException(new InvalidOperationException(result.Error.Message));
                // A successful recalculation completes the task with true.
                return Task.FromResult(true);
            }
            /***********************************************************************************
              * Recalculation
              ***********************************************************************************/
            public Result<bool, Error> RecalculateNestedSets(AdminUnit adminUnit)
            {
                #region Recalculate

                // A unit with no parent becomes a new root placed after all existing trees of the
                // same property.
                if (adminUnit.ParentAdminUnitId == null)
                {
                    var existingNodes = _adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnit.PropertyId))
                                                        .ToList();

                    var maxRight = 0;

                    // With no units in the property, maxRight stays 0 and the new root gets
                    // extents 1 and 2 at level 1; if the highest right extent is 10, it gets 11
                    // and 12.
                    if (existingNodes.Any())
                        maxRight = existingNodes.Max(x => x.NestedSet.RightExtent);


                    // Update the lft and rgt values of the root node
                    var result = adminUnit.UpdateNestedSet((maxRight + 1), (maxRight + 2), 1);

                    if (result.IsFailure)
                        return result.Error;
                }
                else
                {
                    // The parent must belong to the same property; a parent id that exists only
                    // elsewhere gives the NotFound error below.
                    var parent = _adminUnitReadRepo.Find(new AdminUnitPKSpecification(adminUnit.PropertyId))
                                                   .TryFirst(a => a.AdminUnitId == adminUnit.ParentAdminUnitId);

                    if (parent.HasNoValue)
                        return Error.NotFound("AdminUnit", "AdminUnit", $"{adminUnit.PropertyId} - {adminUnit.ParentAdminUnitId}");

                    var nestedSet = parent.Value.NestedSet;
                    // The new unit becomes the parent's last child, taking the slot at the
                    // parent's current right extent; both values are read before the loop below
                    // moves that right extent.
                    var newLeft = nestedSet.RightExtent;
                    var newRight = nestedSet.RightExtent + 1;

                    // Update lft and rgt values of affected nodes
                    var affectedNodes = _adminUnitRepo.Find(new AdminUnitPKSpecification(adminUnit.PropertyId))
                                                      .Where(a => a.NestedSet.LeftExtent >= newLeft || a.NestedSet.RightExtent >= newLeft)
                                                      .ToList();

                    // Example: a parent (1,4) with a child (2,3) gives newLeft 4. The parent
                    // becomes (1,6), the child stays (2,3), a later root (5,8) becomes (7,10), and
                    // the new unit gets (4,5).
                    foreach (var node in affectedNodes)
                    {
                        var nodeLeft = node.NestedSet.LeftExtent;
                        var nodeRight = node.NestedSet.RightExtent;

                        // Left and right are shifted separately, so an ancestor whose left is
                        // below newLeft but whose right is not keeps its left and only widens by
                        // two.
                        if (node.NestedSet.LeftExtent >= newLeft)
                            nodeLeft += 2;
                        if (node.NestedSet.RightExtent >= newLeft)
                            nodeRight += 2;

                        // Node levels are kept, since inserting a leaf does not change the depth
                        // of any existing node.
                        var result = node.UpdateNestedSet(nodeLeft, nodeRight, node.NestedSet.NodeLevel);

                        // Returns at the first node the domain refuses; nodes earlier in the loop
                        // keep the extents already given to them.
                        if (result.IsFailure)
                            return result.Error;
                    }

                    // Update the lft and rgt values of the new node
                    var updateResult = adminUnit.UpdateNestedSet(newLeft, newRight, nestedSet.NodeLevel + 1);

                    if (updateResult.IsFailure)
                        return updateResult.Error;
                }

                // The bool converts implicitly to a successful Result<bool, Error>.
                return true;

                #endregion
            }
            #endregion
        }
    }
}
