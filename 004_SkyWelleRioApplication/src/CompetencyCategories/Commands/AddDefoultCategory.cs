/*
 * Creates a property's default category, named by DefaultName, at most once and returns its
 * category id. The handler reads cluster preferences and loads the property's categories once. It
 * rejects the request if any of them already carries the default name, then derives order and id
 * and builds the entity through the same factory AddCompetencyCategory uses. Failures return as an
 * Error in a completed Task.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.CompetencyCategories.Commands
{
    public static class AddDefoultCategory
    {
        public sealed class Command : ICommand<Result<int, Error>>
        {
            private Command(Id propertyId)
            {
                PropertyId = propertyId;
            }

            public Id PropertyId { get; private set; }
            
            public static Command Create(Id propertyId) => new Command(propertyId);

        }
        public sealed class Handler :
            IRequestHandler<CommandEnvelope<Command, Result<int, Error>>, Result<int, Error>>
        {
            private readonly IRepository<CompetencyCategory> _competencyCategoryRepo;
            private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
            private readonly Application.Clusters.Queries.Common.GetClusterPreferences _getClusterPreferences;
            public Handler(IRepository<CompetencyCategory> competencyCategoryRepo, IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo, Application.Clusters.Queries.Common.GetClusterPreferences getClusterPreferences)
            {
                _competencyCategoryRepo = competencyCategoryRepo;
                _competencyCategoryReadRepo = competencyCategoryReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            public Task<Result<int, Error>> Handle(CommandEnvelope<Command, Result<int, Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;

                var preferences = _getClusterPreferences.GetData();
                if (preferences.IsFailure)
                    return Task.FromResult<Result<int, Error>>(preferences.Error);

                // The default category is the one GetDefoultCategory finds by the name "Others";
                // a site gets it once.
                var categories = _competencyCategoryReadRepo.Find(new CompetencyCategoryByPropertySpecification(command.PropertyId)).ToList();
                // Matching trims and uppercases stored names and compares them against the
                // uppercased constant, so an existing " others" under either name blocks a second
                // default.
                if (categories.Any(c => c.CategoryName.ToUpper().Trim() == DefaultName.ToUpper() ||
                                        (c.CategoryNameAlternate != null && c.CategoryNameAlternate.ToUpper().Trim() == DefaultName.ToUpper())))
                    return Task.FromResult<Result<int, Error>>(Error.ValueAlreadyExist("CategoryName", "CategoryName", DefaultName));

                // It goes after the site's last category, as GetNextCompetencyCategoryOrder counts.
                var categoryOrder = categories.Select(c => c.CategoryOrder).DefaultIfEmpty(0).Max() + 1;
                // The id is taken per property just as in AddCompetencyCategory, independent of
                // the order computed above, where existing orders 1, 2 and 5 give 6 and an empty
                // list gives 1.
                var categoryId = _competencyCategoryRepo.GetNextId(c => c.CategoryId, c => c.PropertyId == command.PropertyId);
                // DefaultName is passed as both name and alternate name, so a non-empty alternate
                // is supplied whatever UseAlternateNames says.
                var category = CompetencyCategory.Factory.Create(command.PropertyId, categoryId, categoryOrder,
                    DefaultName, preferences.Value.UseAlternateNames, DefaultName);
                if (category.IsFailure)
                    return Task.FromResult<Result<int, Error>>(category.Error);

                // Add is reached only after the duplicate check and the factory both succeed.
                _competencyCategoryRepo.Add(category.Value);

                return Task.FromResult(Result.Success<int, Error>(categoryId.Value));
            }

            /// <summary>
            /// Must equal "OTHERS" once uppercased, because GetDefoultCategory looks the default up
            /// by that literal rather than by this constant.
            /// </summary>
            private const string DefaultName = "Others";
           
        }
    }
}
