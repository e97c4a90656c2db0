/*
 * Validates a request for a new competency category on a property and, when it passes, adds it and
 * returns its category id. The handler first reads cluster preferences, because their
 * UseAlternateNames flag decides both whether CanHandle demands an alternate name and what the
 * factory is told. CanHandle then checks that the property exists, that the order continues the
 * property's sequence, and that the names are unique. Only after that is the next id taken, the
 * entity built and handed to the repository. Every failure comes back as an Error inside an
 * already completed Task, and the first failing check wins.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Clusters.Specifications;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.CompetencyCategories.Commands
{
    public static class AddCompetencyCategory
    {
        /// <summary>
        /// Carries the request data; the private constructor means instances come only from Create,
        /// which does no checking of its own, as all validation happens in Handler.CanHandle.
        /// </summary>
        public sealed class Command : ICommand<Result<int, Error>>
        {
            private Command(Id propertyId, int categoryOrder, string categoryName, string categoryNameAlternate)
            {
                PropertyId = propertyId;
                CategoryOrder = categoryOrder;
                CategoryName = categoryName;
                CategoryNameAlternate = categoryNameAlternate;
            }

            public Id PropertyId { get; private set; }            
            public int CategoryOrder { get; private set; }
            public string CategoryName { get; private set; } = null!;
            public string CategoryNameAlternate { get; private set; }

            public static Command Create(Id propertyId, int categoryOrder, string categoryName, string categoryNameAlternate) => new Command(propertyId, categoryOrder, categoryName, categoryNameAlternate);

        }
        public sealed class Handler :
            IRequestHandler<CommandEnvelope<Command, Result<int, Error>>, Result<int, Error>>
        {
            private readonly IRepository<CompetencyCategory> _competencyCategoryRepo;
            private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
            private readonly IReadOnlyRepository<Property> _propertyReadRepo;
            private readonly Application.Clusters.Queries.Common.GetClusterPreferences _getClusterPreferences;
            public Handler(IRepository<CompetencyCategory> competencyCategoryRepo, IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo, IReadOnlyRepository<Property> propertyReadRepo, Application.Clusters.Queries.Common.GetClusterPreferences getClusterPreferences)
            {
                _competencyCategoryRepo = competencyCategoryRepo;
                _competencyCategoryReadRepo = competencyCategoryReadRepo;
                _propertyReadRepo = propertyReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }
            public Task<Result<int, Error>> Handle(CommandEnvelope<Command, Result<int, Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;

                // Preferences come first, so a failure here stops the handler before any
                // repository is read.
                var preferences = _getClusterPreferences.GetData();
                if (preferences.IsFailure)
                    return Task.FromResult<Result<int, Error>>(preferences.Error);

                var validation = CanHandle(command, preferences.Value.UseAlternateNames);
                if (validation.IsFailure)
                    return Task.FromResult<Result<int, Error>>(validation.Error);

                // Category ids are numbered within the site.
                var categoryId = _competencyCategoryRepo.GetNextId(c => c.CategoryId, c => c.PropertyId == command.PropertyId);
                // The factory gets the name exactly as sent, since trimming is applied only in the
                // duplicate comparison; a factory failure returns before Add is ever reached.
                var category = CompetencyCategory.Factory.Create(command.PropertyId, categoryId, command.CategoryOrder,
                    command.CategoryName, preferences.Value.UseAlternateNames, command.CategoryNameAlternate);
                if (category.IsFailure)
                    return Task.FromResult<Result<int, Error>>(category.Error);

                _competencyCategoryRepo.Add(category.Value);

                // The result is the category id, not the order; the two are set independently of
                // each other.
                return Task.FromResult(Result.Success<int, Error>(categoryId.Value));
            }

            private Result<bool, Error> CanHandle(Command command, bool isUseAlternateNames)
            {
                if (_propertyReadRepo
                    .Find(new PropertyPKSpecification(command.PropertyId)).TryFirst().HasNoValue)
                    return Error.NotFound("Property", "Property", command.PropertyId);


                // All of the property's categories are loaded into one list and reused by the
                // order check and both name checks.
                var category = _competencyCategoryReadRepo.GetAll()
                    .Where(c => c.PropertyId == command.PropertyId).ToList();

                // Order must be contiguous: with existing orders 1, 2, 3 the last is 3, so 3 or
                // lower gives ValueAlreadyExist, 5 gives ValueInvalid and only 4 passes; with no
                // categories the only accepted order is 1.
                var previousRecord = category.OrderBy(p => p.CategoryOrder).TryLast();
                if (previousRecord.HasValue)
                {
                    var lastOrder = previousRecord.Value.CategoryOrder;
                    if (command.CategoryOrder <= lastOrder)
                        return Error.ValueAlreadyExist("CategoryOrder", "CategoryOrder", command.CategoryOrder.ToString());

                    if (command.CategoryOrder != (lastOrder + 1))
                        return Error.ValueInvalid("CategoryOrder", "CategoryOrder");
                }
                else
                {
                    if (command.CategoryOrder != 1)
                        return Error.ValueInvalid("CategoryOrder", "CategoryOrder");
                }

                // Stored names are lowercased but not trimmed, while the command name is trimmed
                // too, so a request for " safety " clashes with an existing "Safety".
                var isDuplicate = category.Any(p => p.CategoryName.ToLower() == command.CategoryName.Trim().ToLower());

                if (isDuplicate)
                    return Error.ValueAlreadyExist("CategoryName", "CategoryName", command.CategoryName);

                // The alternate name is required and checked for duplicates only when preferences
                // enable alternate names; existing categories without an alternate are skipped.
                if (isUseAlternateNames)
                {
                    if (string.IsNullOrWhiteSpace(command.CategoryNameAlternate))
                        return Error.ValueRequired("CategoryNameAlternate", "CategoryNameAlternate");

                    isDuplicate = category.Any(p => p.CategoryNameAlternate != null && p.CategoryNameAlternate.ToLower() == command.CategoryNameAlternate.Trim().ToLower());

                    if (isDuplicate)
                        return Error.ValueAlreadyExist("CategoryNameAlternate", "CategoryNameAlternate", command.CategoryNameAlternate);
                }

                return true;
            }
        }
    }
}
