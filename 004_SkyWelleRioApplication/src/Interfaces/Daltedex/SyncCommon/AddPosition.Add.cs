using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon
{
    public partial class AddPosition
    {
        /// <summary>
        /// Checks the position, creates it with its grades under the next id of its property,
        /// queues it in the repository and links it to the listed admin units; nothing is saved
        /// here.
        /// </summary>
        private Result<Position, Error> Add(PositionInfo positionInfo, bool isUseAlternateNames)
        {
            var canHandleResult = CanHandle(positionInfo, isUseAlternateNames);
            if (canHandleResult.IsFailure) return canHandleResult.Error;

            var positionId = _positionRepo.GetNextId(p => p.PositionId, p => p.PropertyId == positionInfo.PropertyId);

            var positionResult = Position.Factory.Create(positionInfo.PropertyId, positionId, positionInfo.PositionName,
                positionInfo.PositionNameAlternate, positionInfo.GradeIds, positionInfo.IsActive, isUseAlternateNames);
            if (positionResult.IsFailure) return positionResult.Error;

            _positionRepo.Add(positionResult.Value);
            LinkPositionAdminUnits(positionInfo, positionResult.Value);
            return positionResult.Value;
        }
    }
}
