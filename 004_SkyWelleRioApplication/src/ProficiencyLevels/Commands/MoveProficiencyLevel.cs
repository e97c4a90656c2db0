/*
 * Moves a proficiency level of a property to another level number and shifts the levels in between
 * by one, so the numbering keeps no gaps or duplicates. CanHandle validates through the read-only
 * repository first. The level must exist, the target must differ from its current number, and some
 * level must already hold the target number. Handle then reloads the levels from the writable
 * repository in number order and renumbers them in place. It returns true, or the first validation
 * error.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.ProficiencyLevels.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.ProficiencyLevels.Commands
{
    public class MoveProficiencyLevel
    {
        #region Command

        /// <summary>
        /// Immutable request that is created only through Create; MoveToLevelNumber is the number
        /// the level should end up with.
        /// </summary>
        public sealed class Command : Sky.NetCore.Model.Interfaces.ICommand<Result<bool, Error>>
        {
            private Command(Id propertyId, Id currentLevelId, int moveToLevelNumber)
            {
                this.PropertyId = propertyId;
                this.CurrentLevelId = currentLevelId;
                this.MoveToLevelNumber = moveToLevelNumber;
            }

            public Id PropertyId { get; private set; }
            public Id CurrentLevelId { get; private set; }
            public int MoveToLevelNumber { get; private set; }

            public static Command Create(Id propertyId, Id currentLevelId, int moveToLevelNumber)
            {
                return new Command(propertyId, currentLevelId, moveToLevelNumber);
            }
        }
        #endregion

        #region Handler

        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            private IRepository<ProficiencyLevel> _proficiencyLevelsRepo;
            private Sky.NetCore.Repository.Interfaces.IReadOnlyRepository<Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel> _proficiencyLevelsReadRepo;

            public Handler(IRepository<ProficiencyLevel> proficiencyLevelsRepo, Sky.NetCore.Repository.Interfaces.IReadOnlyRepository<Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel> proficiencyLevelsReadRepo)
            {
                this._proficiencyLevelsRepo = proficiencyLevelsRepo;
                this._proficiencyLevelsReadRepo = proficiencyLevelsReadRepo;
            }

            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;
                var canHandle = this.CanHandle(command);
                if (canHandle.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(canHandle.Error);

                var levels = this._proficiencyLevelsRepo.Find(new ProficiencyLevelByPropertySpecification(command.PropertyId)).OrderBy(p => p.LevelNumber).ToList();
                // CanHandle has already confirmed that this id exists for the property, which is
                // why First is used here without a fallback.
                var currentLevelNumber = levels.Where(p => p.LevelId == command.CurrentLevelId).First().LevelNumber;
                // Level numbers are turned into list indexes by subtracting one, which assumes the
                // numbers run 1..count in the ordered list.
                var minLoop = Math.Min(currentLevelNumber, command.MoveToLevelNumber) - 1;
                var maxLoop = Math.Max(currentLevelNumber, command.MoveToLevelNumber) - 1;
                var lvlNum = 0;

                // When the move goes to a higher number, the levels after the moved one, up to the
                // target, slide down by one. Example: with levels 1-5 and level 2 moved to 4,
                // minLoop is 1 and maxLoop is 3; indices 2 and 3 (levels 3 and 4) become 2 and 3,
                // and then index 1 gets 4.
                if (command.MoveToLevelNumber > currentLevelNumber)
                {
                    for (int loop = (minLoop + 1); loop <= maxLoop; loop++)
                    {
                        lvlNum = levels[loop].LevelNumber;
                        levels[loop].ChangeLevelNumebr(lvlNum - 1);
                    }
                    levels[minLoop].ChangeLevelNumebr(command.MoveToLevelNumber);
                }
                else
                {
                    // When the move goes to a lower number, the levels from the target up to just
                    // before the moved one slide up by one. Example: moving 4 to 2 turns indices 1
                    // and 2 (levels 2 and 3) into 3 and 4, and then index 3 gets 2.
                    for (int loop = minLoop; loop < maxLoop; loop++)
                    {
                        lvlNum = levels[loop].LevelNumber;
                        levels[loop].ChangeLevelNumebr(lvlNum + 1);
                    }
                    levels[maxLoop].ChangeLevelNumebr(command.MoveToLevelNumber);
                }
                return Task.FromResult<Result<bool, Error>>(true);
            }

            private Result<bool, Error> CanHandle(Command command)
            {
                var existing = this._proficiencyLevelsReadRepo.Find(new ProficiencyLevelByPropertySpecification(command.PropertyId));

                var levelRepo = existing.Where(p => p.LevelId == command.CurrentLevelId).TryFirst();
                if (levelRepo.HasNoValue)
                    return Error.NotFound("ProficiencyLevel", "ProficiencyLevel", (int)command.CurrentLevelId);
                else if (levelRepo.Value.LevelNumber == command.MoveToLevelNumber)
                    return Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel.LevelCantBeMovedToSameLevelNumber(command.MoveToLevelNumber);

                // Only numbers that already exist are valid targets, so a move can never go past
                // the last level or below the first.
                var levelNumberRepo = existing.Where(p => p.LevelNumber == command.MoveToLevelNumber).TryFirst();

                if (levelNumberRepo.HasNoValue)
                    return Error.NotFound("ProficiencyLevel", "ProficiencyLevel", command.MoveToLevelNumber);

                return true;
            }
        }
        #endregion
    }
}
