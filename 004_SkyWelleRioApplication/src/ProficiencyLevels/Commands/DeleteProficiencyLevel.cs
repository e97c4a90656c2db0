/*
 * Deletes a proficiency level of a property, refusing when any competency still links to it and
 * otherwise closing the gap the deletion leaves in the level numbering. The handler loads the
 * property's levels through the writable repository, so the renumbering and the removal work on
 * the same loaded objects. A missing level yields a not-found error. A level still in use yields
 * an in-use error that names up to three competencies. On success the handler returns true.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.NetCore.Dispatcher;
using Sky.WelleRio.Domain.ProficiencyLevels.Specifications;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.ProficiencyLevels.Commands
{
    public class DeleteProficiencyLevel
    {
        #region Command

        /// <summary>
        /// Immutable request that is built only through Create; DisplayAlternateNames decides which
        /// competency name goes into an in-use error.
        /// </summary>
        public sealed class Command : Sky.NetCore.Model.Interfaces.ICommand<Result<bool, Error>>
        {
            private Command(Id propertyId, Id levelId, bool displayAlternateNames)
            {
                this.PropertyId = propertyId;
                this.LevelId = levelId;
                this.DisplayAlternateNames = displayAlternateNames;
            }

            public Id PropertyId { get; private set; }
            public Id LevelId { get; private set; }
            public bool DisplayAlternateNames { get; private set; }

            public static Command Create(Id propertyId, Id levelId, bool displayAlternateNames)
            {
                return new Command(propertyId, levelId, displayAlternateNames);
            }
        }
        #endregion

        #region Handler

        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            private IRepository<ProficiencyLevel> _proficiencyLevelsRepo;
            private IReadOnlyRepository<CompetencyProficiencyLevel> _competencyProficiencyLevelReadRepo;
            private Sky.NetCore.Repository.Interfaces.IReadOnlyRepository<Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel> _proficiencyLevelsReadRepo;
            private IReadOnlyRepository<Competency> _competencyReadRepo;

            public Handler(IRepository<ProficiencyLevel> proficiencyLevelsRepo, IReadOnlyRepository<CompetencyProficiencyLevel> competencyProficiencyLevelReadRepo, IReadOnlyRepository<ProficiencyLevel> proficiencyLevelsReadRepo, IReadOnlyRepository<Competency> competencyReadRepo)
            {
                this._proficiencyLevelsRepo = proficiencyLevelsRepo;
                this._competencyProficiencyLevelReadRepo = competencyProficiencyLevelReadRepo;
                this._proficiencyLevelsReadRepo = proficiencyLevelsReadRepo;
                this._competencyReadRepo = competencyReadRepo;
            }

            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;
                var proficiencyLevels = this._proficiencyLevelsRepo.Find(new ProficiencyLevelByPropertySpecification(command.PropertyId));
                // The level is matched by id only within this property's set, so an id that
                // belongs to another property counts as not found.
                var level = proficiencyLevels.Where(p => p.LevelId == command.LevelId).TryFirst();
                if (level.HasNoValue)
                    return Task.FromResult<Result<bool, Error>>(Error.NotFound("ProficiencyLevel", "ProficiencyLevel", (int)command.LevelId));
                else
                {
                    // At most three competencies that still link to this level are fetched, which
                    // is enough to name examples in the error without loading every match.
                    var competenciesWithProficLevel =
                        this._competencyReadRepo.Find(new CompetencyPKSpecificationWithProficiencyLevels(command.PropertyId))
                        .Where(competency => competency.CompetencyProficiencyLevels.Any(x => x.ProficiencyLevelId == command.LevelId))
                        .Select(x => new { x.CompetencyName, x.CompetencyNameAlternate})
                        .Take(3)
                        .ToList();

                    if (competenciesWithProficLevel.Count > 0)
                    {
                        // Each name falls back to CompetencyName when alternate names are off or
                        // when the alternate is null, empty or whitespace.
                        var name = competenciesWithProficLevel.Select(x => (command.DisplayAlternateNames && (!string.IsNullOrWhiteSpace(x.CompetencyNameAlternate))) ? x.CompetencyNameAlternate : x.CompetencyName).ToList();
                        return Task.FromResult<Result<bool, Error>>(Error.InUse("ProficiencyLevel", "LevelNumber", level.Value.LevelNumber.ToString(), "Competencies", name.ToArray()));
                    }
                    else
                    {
                        var levels = proficiencyLevels.OrderBy(p => p.LevelNumber).ToList();

                        // Relies on level numbers running 1..count in order, so the deleted level
                        // with number n sits at index n-1 and the loop starts just past it.
                        // Example: with levels 1-4 and level 2 deleted, indices 2 and 3 (levels 3
                        // and 4) become 2 and 3.
                        for (int loop = level.Value.LevelNumber; loop < levels.Count(); loop++)
                        {
                            var lvlNumber = levels[loop].LevelNumber;
                            levels[loop].ChangeLevelNumebr(lvlNumber - 1);
                        }
                        // Removal comes after the renumbering, and the deleted level itself is
                        // never renumbered because the loop starts after its index.
                        this._proficiencyLevelsRepo.Remove(level.Value);
                        return Task.FromResult<Result<bool, Error>>(true);
                    }
                }
            }
        }
        #endregion
    }
}
