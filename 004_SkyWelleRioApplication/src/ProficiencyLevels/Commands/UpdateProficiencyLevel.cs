/*
 * Changes the name, colour and, when the cluster uses alternate names, the alternate name of one
 * proficiency level. The handler loads the level through the writable repository and returns
 * NotFound if it is missing. It then reads the cluster preferences and runs CanHandle, which
 * checks the new values against the property's other levels through the read-only repository. Only
 * after every check passes does it call the entity's Update, choosing the overload by the
 * preference, and it returns true.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.WelleRio.Domain.ProficiencyLevels.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.ProficiencyLevels.Commands;

#region Definition
public class UpdateProficiencyLevel
{
    /// <summary>
    /// The setters are private and the constructor is reached only through Create, so a command is
    /// fixed once it is built.
    /// </summary>
    public sealed class Command : ICommand<Result<bool, Error>>
    {
        public Id PropertyId { get; private set; }
        public Id LevelId { get; private set; }
        public string LevelName { get; private set; }
        public string? LevelNameAlternate { get; private set; }
        public Color Color { get; private set; }

        private Command(Id propertyId, Id levelId, string levelName, Color color, string? levelNameAlternate)
        {
            PropertyId = propertyId;
            LevelId = levelId;
            LevelNameAlternate = levelNameAlternate;
            LevelName = levelName;
            Color = color;
        }

        public static Command Create(Id propertyId, Id levelId, string levelName, Color color,
            string? levelNameAlternate) =>
            new(propertyId, levelId, levelName, color, levelNameAlternate);
    }
    #endregion Definition

    #region Business Logic

    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
    {
        private IRepository<ProficiencyLevel> _proficiencyLevelsRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        private IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelsReadRepo;

        public Handler(IRepository<ProficiencyLevel> proficiencyLevelsRepo,
            GetClusterPreferences getClusterPreferences, IReadOnlyRepository<ProficiencyLevel> proficiencyLevelsReadRepo)
        {
            _proficiencyLevelsRepo = proficiencyLevelsRepo;
            _getClusterPreferences = getClusterPreferences;
            _proficiencyLevelsReadRepo = proficiencyLevelsReadRepo;
        }

        public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request,
            CancellationToken cancellationToken)
        {
            Command command = request.Command;

            Maybe<ProficiencyLevel> proficiencyLevel = _proficiencyLevelsRepo
                .Find(new ProficiencyLevelPKSpecification(command.PropertyId, command.LevelId))
                .TryFirst();

            if (proficiencyLevel.HasNoValue)
                return Task.FromResult<Result<bool, Error>>(Error.NotFound("ProficiencyLevel", "ProficiencyLevel",
                    $"{command.PropertyId} - {command.LevelId}"));

            Result<Domain.Clusters.ClusterPreferences, Error> clusterPreferences = _getClusterPreferences.GetData();
            if (clusterPreferences.IsFailure)
                return Task.FromResult<Result<bool, Error>>(clusterPreferences.Error);

            // Unlike the position query, no request flag is involved here: the cluster preference
            // alone decides whether the alternate name is validated and applied.
            var isUseAlternateNames = clusterPreferences.Value.UseAlternateNames;

            Result<bool, Error> canHandle = CanHandle(command, isUseAlternateNames);
            if (canHandle.IsFailure)
                return Task.FromResult<Result<bool, Error>>(canHandle.Error);

            // When the preference is off, the two-argument Update is used and the command's
            // LevelNameAlternate is ignored.
            if (isUseAlternateNames)
                proficiencyLevel.Value.Update(command.LevelName, command.Color, command.LevelNameAlternate);
            else
                proficiencyLevel.Value.Update(command.LevelName, command.Color);

            return Task.FromResult<Result<bool, Error>>(true);
        }

        /// <summary>
        /// Returns the first rule broken, checking name, then colour, then alternate name. The
        /// level being updated is excluded, so keeping its current name or colour does not count as
        /// a clash.
        /// </summary>
        private Result<bool, Error> CanHandle(Command command, bool isUseAlternateNames)
        {
            IQueryable<ProficiencyLevel> queryable = _proficiencyLevelsReadRepo
                .Find(new ProficiencyLevelByPropertySpecification(command.PropertyId));

            var otherProficiencyLevel = queryable.Where(p => p.LevelId != command.LevelId);
            // The match ignores case and trims the command's name but not stored names. For
            // example, " Expert " matches a stored "expert", but a stored "Expert " matches
            // neither "Expert" nor " Expert ".
            bool exists = otherProficiencyLevel.Any(p => p.LevelName.ToLower() == command.LevelName.Trim().ToLower());

            if (exists)
                return Error.ValueAlreadyExist("LevelName", "LevelName", command.LevelName);

            // Colours are compared by hex code ignoring case, so "#ff0000" clashes with "#FF0000".
            exists = otherProficiencyLevel.Any(p => p.Color.HexCode.ToUpper() == command.Color.HexCode.ToUpper());
            if (exists)
                return ProficiencyLevel.ColorAlreadyExist();

            if (isUseAlternateNames)
            {
                // The alternate name is required only while the preference is on, and a name that
                // is only whitespace counts as missing.
                if (string.IsNullOrWhiteSpace(command.LevelNameAlternate))
                    return Error.ValueRequired("LevelNameAlternate", "LevelNameAlternate");

                // Levels without an alternate name are skipped, and the comparison trims and
                // ignores case the same way as the main name check.
                exists = otherProficiencyLevel.Any(p =>
                    p.LevelNameAlternate != null &&
                    p.LevelNameAlternate.ToLower() == command.LevelNameAlternate.Trim().ToLower());
                if (exists)
                    return Error.ValueAlreadyExist("LevelNameAlternate", "LevelNameAlternate",
                        command.LevelNameAlternate);
            }

            return true;
        }
    }

    #endregion Business Logic
}
