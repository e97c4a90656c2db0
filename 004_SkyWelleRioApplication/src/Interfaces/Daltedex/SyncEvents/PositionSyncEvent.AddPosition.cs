/*
 * Adds a position for a sync message. The id is drawn per property, and the domain factory builds
 * the position from its names, grade ids and active flag. On success the position is queued and
 * then linked to its admin units. A failure in either the factory or the linking becomes the
 * returned Error.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Positions;
using Error = Sky.NetCore.Exception.Error;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static partial class PositionSyncEvent
    {
        public sealed partial class Handler
        {
            /// <summary>
            /// Creates the position under the next id of its property, queues it and links it to
            /// the listed admin units; nothing is saved here.
            /// </summary>
            private Result<Position, Error> AddPosition(PositionInfo positionInfo, bool isUseAlternateNames)
            {
                var positionId = _positionRepo.GetNextId(p => p.PositionId, p => p.PropertyId == positionInfo.PropertyId);

                var position = Position.Factory.Create(positionInfo.PropertyId, positionId, positionInfo.PositionName,
                    positionInfo.PositionNameAlternate, positionInfo.GradeIds, positionInfo.IsActive, isUseAlternateNames);
                if (position.IsFailure)
                    return position.Error;

                _positionRepo.Add(position.Value);

                // Null or empty AdminUnitIds means no links are made, and the position is returned
                // as is.
                if (positionInfo.AdminUnitIds != null && positionInfo.AdminUnitIds.Count > 0)
                {
                    var linkResult = LinkAdminUnitPositions(position.Value.PositionId, positionInfo);
                    // The position has already gone to Add here, and returning the link error does
                    // not take it back.
                    if (linkResult.IsFailure)
                        return linkResult.Error;
                }

                return position.Value;
            }
        }
    }
}
