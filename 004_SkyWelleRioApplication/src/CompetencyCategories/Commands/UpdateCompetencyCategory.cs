/*
 * Changes the name and alternate name of an existing competency category within a property, as a
 * MediatR command. The Handler first loads the category by property and category id. It then reads
 * the cluster preferences and checks the new names against the property's other categories. Only
 * then does it call the entity's UpdateCategory and return the category id. Each check reports
 * failure as an Error inside the Result. The handler does its work synchronously and wraps each
 * outcome in a completed Task.
 */
using Newtonsoft.Json;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.WelleRio.Domain.Properties;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Clusters;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.CompetencyCategories.Commands;

public class UpdateCompetencyCategory
{
    public sealed class Command : ICommand<Result<int, Error>>
    {
        public string CategoryName { get; private set; } = null!;

        /// <summary>
        /// The constructor is private, so commands are built only through Create, from Id values
        /// that already exist.
        /// </summary>
        private Command(Id propertyId, Id categoryId, string categoryName, string categoryNameAlternate)
        {
            this.PropertyId = propertyId;
            this.CategoryId = categoryId;
            this.CategoryName = categoryName;
            this.CategoryNameAlternate = categoryNameAlternate;
        }

        public Id PropertyId { get; private set; }
        public Id CategoryId { get; private set; }
        public string CategoryNameAlternate { get; private set; }

        public static Command Create(Id propertyId, Id categoryId, string categoryName, string categoryNameAlternate)
        {
            return new Command(propertyId, categoryId, categoryName, categoryNameAlternate);
        }
    }

    public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<int, Error>>, Result<int, Error>>
    {
        /// <summary>
        /// Loads the category that UpdateCategory changes.
        /// </summary>
        private readonly IRepository<CompetencyCategory> _competencyCategoryRepo;
        /// <summary>
        /// Used only to read the property's other categories for the duplicate-name check.
        /// </summary>
        private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IRepository<CompetencyCategory> competencyCategoryRepo,
        IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo,
        IReadOnlyRepository<Property> propertyReadRepo,
        GetClusterPreferences getClusterPreferences)
        {
            _competencyCategoryRepo = competencyCategoryRepo;
            _competencyCategoryReadRepo = competencyCategoryReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _getClusterPreferences = getClusterPreferences;
        }

        public Task<Result<int, Error>> Handle(CommandEnvelope<Command, Result<int, Error>> request, CancellationToken cancellationToken)
        {
            var command = request.Command;

            // The key is the property id plus the category id. TryFirst turns an empty result into
            // a Maybe with no value, which leads to NotFound.
            var existingCategory = _competencyCategoryRepo.Find(new CompetencyCategoryPKSpecification(command.PropertyId, command.CategoryId)).TryFirst();
            if (existingCategory.HasNoValue)
                return Task.FromResult<Result<int, Error>>(Error.NotFound("CompetencyCategory", "CompetencyCategory", $"{command.PropertyId} - {command.CategoryId}"));

            // The preferences are read before validation because UseAlternateNames decides whether
            // the alternate name is required and whether it is checked for duplicates.
            var preferences = _getClusterPreferences.GetData();
            if (preferences.IsFailure)
                return Task.FromResult<Result<int, Error>>(preferences.Error);

            var validation = CanHandle(command, preferences.Value.UseAlternateNames);
            if (validation.IsFailure)
                return Task.FromResult<Result<int, Error>>(validation.Error);

            // The entity receives the same UseAlternateNames flag, and its own Result can still
            // reject the change after CanHandle has passed.
            var result = existingCategory.Value.UpdateCategory(command.CategoryName, preferences.Value.UseAlternateNames, command.CategoryNameAlternate);

            if (result.IsFailure)
                return Task.FromResult<Result<int, Error>>(result.Error);

            // On success, the result is the category's id taken from the entity, not the command's
            // id.
            return Task.FromResult(Result.Success<int, Error>(existingCategory.Value.CategoryId.Value));
        }

        /// <summary>
        /// Checks for duplicates while leaving out the category being updated, so keeping its
        /// current name is not a conflict. Stored names are lowercased but not trimmed, while the
        /// command's name is both trimmed and lowercased. For example, " Sales " in the command
        /// clashes with a stored "sales", but not with a stored "sales " that has a trailing space.
        /// </summary>
        private Result<bool, Error> CanHandle(Command command, bool isUseAlternateNames)
        {
            var list = _competencyCategoryReadRepo.Find(new CompetencyCategoryByPropertySpecification(command.PropertyId))
                .Where(c => c.CategoryId != command.CategoryId)
                .ToList();

            // Despite its name, unique is true when a duplicate exists.
            var unique = list.Any(p => p.CategoryName.ToLower() == command.CategoryName.Trim().ToLower());

            if (unique)
                return Error.ValueAlreadyExist("CategoryName", "CategoryName", command.CategoryName);

            // When alternate names are off, a blank or duplicate alternate name is accepted
            // without any check.
            if (isUseAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(command.CategoryNameAlternate))
                    return Error.ValueRequired("CategoryNameAlternate", "CategoryNameAlternate");

                // Categories with no alternate name are skipped, so they never clash.
                unique = list.Any(p => p.CategoryNameAlternate != null && p.CategoryNameAlternate.ToLower() == command.CategoryNameAlternate.Trim().ToLower());

                if (unique)
                    return Error.ValueAlreadyExist("CategoryNameAlternate", "CategoryNameAlternate", command.CategoryNameAlternate);
            }
            // Returning true means both names passed. It converts to a successful Result.
            return true;
        }
    }
}
