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
    /// <summary>
    /// Closes the gap left in the nested-set numbering when an admin unit and its subtree are
    /// removed.
    /// </summary>
    public static class RebuildNestedSetForDeleteHandler
    {
        #region Handler
        public sealed class Handler : INotificationHandler<EventEnvelope<RebuildNestedSetForDelete>>
        {
            private IRepository<AdminUnit> _adminUnitRepo;

            /*****************************************************************************************
             * ctor
             ****************************************************************************************/
            public Handler(IRepository<AdminUnit> adminUnitRepo)
            {
                _adminUnitRepo = adminUnitRepo;
            }
            /*****************************************************************************************
            * Handler
            ****************************************************************************************/
            public Task Handle(EventEnvelope<RebuildNestedSetForDelete> request,
                                     CancellationToken cancellationToken)
            {

                var @event = request.Event;
                // A failed result is raised to the publisher as a faulted task.
                var result = RecalculateNestedSets(@event.AdminUnit);
                if (result.IsFailure)
                    return Task.FromException(new InvalidOperationException(result.Error.Message));

                return Task.FromResult(true);
            }
            /***********************************************************************************
             * Recalculation
             ***********************************************************************************/
            public Result<bool, Error> RecalculateNestedSets(AdminUnit adminUnit)
            {
                #region Recalculate

                // Get lft and rgt of the deleted node
                var lft = adminUnit.NestedSet.LeftExtent;
                // The extents are read from the deleted unit as the event carries it, so they must
                // still hold its values from before the delete.
                var rgt = adminUnit.NestedSet.RightExtent;
                // Determine the width of the tree lost by removing the node and its subtree
                var width = rgt - lft + 1;

                // Update lft and rgt values of all nodes after the deleted node
                // Decrement their left and right values by the value of 'width'
                var affectedNodes = _adminUnitRepo.Find(new AdminUnitPKSpecification(adminUnit.PropertyId))
                                                  .Where(a => a.NestedSet.RightExtent > rgt || a.NestedSet.LeftExtent > rgt)
                                                  .ToList();

                if (affectedNodes != null && affectedNodes.Count > 0)
                {
                    // Loop through each affected node and update its lft and rgt values
                    foreach (var node in affectedNodes)
                    {
                        var nodeRight = node.NestedSet.RightExtent;
                        var nodeLeft = node.NestedSet.LeftExtent;
                        // Ancestors keep their left extent and shrink only on the right. Nodes to
                        // the right of the removed subtree shift on both sides. For example, with
                        // 4..9 removed, a node at 10..11 becomes 4..5.
                        if (node.NestedSet.RightExtent > rgt)
                            nodeRight = node.NestedSet.RightExtent - width;
                        if (node.NestedSet.LeftExtent > rgt)
                            nodeLeft = node.NestedSet.LeftExtent - width;

                        // Update the lft and rgt values of the node using the UpdateNestedSet() method
                        var result = node.UpdateNestedSet(nodeLeft, nodeRight, node.NestedSet.NodeLevel);

                        if (result.IsFailure)
                            return result.Error;
                    }
                }
                return true;

                #endregion
            }
            #endregion
        }
    }
}
