/*
 * Adds a proficiency level to a property after checking it against that property's existing
 * levels. Handle reads the cluster preferences first, because their UseAlternateNames flag changes
 * both what CanHandle checks and which factory overload builds the entity. CanHandle confirms the
 * property exists, that the level number continues the sequence, and that the name, the color and,
 * when enabled, the alternate name are not already used. The first failure is returned as the
 * result and nothing is added; a new level id is taken only after every check passes.
 */
using CSharpFunctionalExtensions;

using FluentValidation;

using MediatR;

using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.ProficiencyLevels.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.ProficiencyLevels.Commands;

public static class AddProficiencyLevel
{
    #region Command
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        private Command(Id propertyId, int levelNumber, string levelName, Color color, string levelNameAlternate)
        {
            PropertyId = propertyId;
            LevelNumber = levelNumber;
            LevelName = levelName;
            Color = color;
            LevelNameAlternate = levelNameAlternate;
        }

        public Id PropertyId { get; private set; }
        public int LevelNumber { get; private set; }
        public string LevelName { get; private set; }
        public string LevelNameAlternate { get; private set; }
        public Color Color { get; set; }

        /// <summary>
        /// The constructor is private, so this factory is the only way to build a command.
        /// </summary>
        public static Command Create(Id propertyId, int levelNumber, string levelName, Color color, string levelNameAlternate) =>
            new(propertyId, levelNumber, levelName, color, levelNameAlternate);
    }
    #endregion Command

    #region Handler

    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private IRepository<ProficiencyLevel> _proficiencyLevelsRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        private IReadOnlyRepository<Property> _propertyReadRepo;
        private IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelsReadRepo;

        public Handler(IRepository<ProficiencyLevel> proficiencyLevelsRepo, GetClusterPreferences getClusterPreferences, IReadOnlyRepository<ProficiencyLevel> proficiencyLevelsReadRepo, IReadOnlyRepository<Property> propertyReadRepo)
        {
            _proficiencyLevelsRepo = proficiencyLevelsRepo;
            _getClusterPreferences = getClusterPreferences;
            _proficiencyLevelsReadRepo = proficiencyLevelsReadRepo;
            _propertyReadRepo = propertyReadRepo;
        }

        /// <summary>
        /// Runs synchronously and wraps each outcome in an already completed task.
        /// </summary>
        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // UseAlternateNames decides whether the alternate name is required, checked and stored.
            var clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<bool, Error>>(clusterPreferences.Error);

            var isUseAlternateNames = clusterPreferences.Value.UseAlternateNames;

            // Validation runs before GetNextId, so a rejected command never takes an id.
            var canHandle = CanHandle(command, isUseAlternateNames);
            if (canHandle.IsFailure)
                return Task.FromResult<Result<bool, Error>>(canHandle.Error);

            // Level ids are numbered within the property.
            var levelId = _proficiencyLevelsRepo.GetNextId(p => p.LevelId, p => p.PropertyId == command.PropertyId);
            // When alternate names are disabled, any supplied LevelNameAlternate is dropped rather
            // than stored.
            var proficiencyLevel = isUseAlternateNames
                ? ProficiencyLevel.Factory.Create(command.PropertyId, levelId, command.LevelNumber, command.LevelName, command.Color, command.LevelNameAlternate)
                : ProficiencyLevel.Factory.Create(command.PropertyId, levelId, command.LevelNumber, command.LevelName, command.Color);

            _proficiencyLevelsRepo.Add(proficiencyLevel);

            // True means the level was passed to Add; every rejection returns an Error instead.
            return Task.FromResult<Result<bool, Error>>(true);
        }

        private Result<bool, Error> CanHandle(Command command, bool isUseAlternateNames)
        {
            var property = _propertyReadRepo.Find(new PropertyPKSpecification(command.PropertyId)).TryFirst();
            if (property.HasNoValue)
                return Error.NotFound("Property", $"Property", (int)command.PropertyId);

            var proficiencyLevels = _proficiencyLevelsReadRepo
                .Find(new ProficiencyLevelByPropertySpecification(command.PropertyId)).ToList();
            // Ordering by LevelNumber and taking the last item gives the highest existing number,
            // or none for a property without levels.
            var proficiencyLevel = proficiencyLevels.OrderBy(p => p.LevelNumber).TryLast();
            if (proficiencyLevel.HasValue)
            {
                var expectedLevelNumber = proficiencyLevel.Value.LevelNumber;
                // With existing levels 1 to 3, a command for 2 gets ValueAlreadyExist, 5 gets
                // InvalidLevelNumber expecting 4, and only 4 passes.
                if (command.LevelNumber <= expectedLevelNumber)
                    return Error.ValueAlreadyExist("LevelNumber", "LevelNumber", command.LevelNumber.ToString());

                if (command.LevelNumber != expectedLevelNumber + 1)
                    return ProficiencyLevel.InvalidLevelNumber("LevelNumber", expectedLevelNumber + 1);
            }
            else if (command.LevelNumber != 1)
                return ProficiencyLevel.InvalidLevelNumber("LevelNumber", 1);

            // The command name is trimmed and both sides are lower-cased, so " Basic" matches a
            // stored "basic".
            var doesNameExist = proficiencyLevels.Any(p => p.LevelName.ToLower() == command.LevelName.Trim().ToLower());

            if (doesNameExist)
                return Error.ValueAlreadyExist("LevelName", "LevelName", command.LevelName);

            // Hex codes are compared upper-cased, so "#ff0000" and "#FF0000" count as the same
            // color.
            var doesColorExist = proficiencyLevels.Any(p =>
                p.Color.HexCode.ToUpper() == command.Color.HexCode.ToUpper());

            if (doesColorExist)
                return ProficiencyLevel.ColorAlreadyExist();

            if (isUseAlternateNames)
            {
                // A whitespace-only alternate name counts as missing.
                if (string.IsNullOrWhiteSpace(command.LevelNameAlternate))
                    return Error.ValueRequired("LevelNameAlternate", "LevelNameAlternate");

                // Existing levels without an alternate name are skipped, so a null cannot collide
                // with the new value.
                doesNameExist = proficiencyLevels.Any(p =>
                    p.LevelNameAlternate is not null &&
                    p.LevelNameAlternate.ToLower() == command.LevelNameAlternate.Trim().ToLower());

                if (doesNameExist)
                    return Error.ValueAlreadyExist("LevelNameAlternate", "LevelNameAlternate", command.LevelNameAlternate);
            }

            // Reached only when every check has passed.
            return true;
        }
    }
    #endregion Handler
}
