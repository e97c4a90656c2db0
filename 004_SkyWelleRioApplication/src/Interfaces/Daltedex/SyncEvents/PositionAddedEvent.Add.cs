using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static partial class PositionAddedEvent
    {
        public sealed partial class Handler
        {
            /// <summary>
            /// Checks the names, creates the position with its grades under the next id of its
            /// property, queues it and links it to the listed admin units; nothing is saved here.
            /// </summary>
            private Result<Position, Error> Add(PositionInfo positionInfo, bool isUseAlternateNames)
            {
                var canHandleResult = CanHandle(positionInfo, isUseAlternateNames);
                if (canHandleResult.IsFailure)
                    return canHandleResult.Error;

                var positionId = _positionRepo.GetNextId(p => p.PositionId, p => p.PropertyId == positionInfo.PropertyId);

                var position = Position.Factory.Create(positionInfo.PropertyId, positionId, positionInfo.PositionName,
                    positionInfo.PositionNameAlternate, positionInfo.GradeIds, positionInfo.IsActive, isUseAlternateNames);
                if (position.IsFailure)
                    return position.Error;

                _positionRepo.Add(position.Value);
                LinkPositionAdminUnits(positionInfo, position.Value);
                return position.Value;
            }
        }
    }
}
