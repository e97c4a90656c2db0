/*
 * Deletes one competency category of a property, refusing while competencies still point at it,
 * and closes the gap this leaves in the category ordering. The Command carries the property and
 * category ids, plus a flag that picks alternate names for error messages. The Handler loads every
 * category of the property once through the writable repository and finds the target in that list.
 * It then asks the read-only competency repository for a few referencing competencies. Only when
 * there are none does it shift later categories down by one, remove the target and return its
 * numeric id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.CompetencyCategories.Commands
{
    public class DeleteCompetencyCategory
    {
        /// <summary>
        /// Immutable request object: the constructor is private, so instances come only from Create
        /// and cannot change after that.
        /// </summary>
        public sealed class Command : ICommand<Result<int, Error>>
        {
            private Command(Id propertyId, Id categoryId, bool displayAlternateNames)
            {
                this.PropertyId = propertyId;
                this.CategoryId = categoryId;
                this.DisplayAlternateNames = displayAlternateNames;
            }

            public Id PropertyId { get; private set; }
            public Id CategoryId { get; private set; }
            public bool DisplayAlternateNames { get; private set; }
            
            public static Command Create(Id propertyId, Id categoryId, bool displayAlternateNames)
            {
                return new Command(propertyId, categoryId, displayAlternateNames);
            }
        }

        /// <summary>
        /// Runs when the dispatcher sends a CommandEnvelope. It yields the deleted category's id
        /// value, or a NotFound or InUse error with nothing changed.
        /// </summary>
        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<int, Error>>, Result<int, Error>>
        {
            private readonly IRepository<CompetencyCategory> _competencyCategoryRepo;
            private readonly IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
            private readonly IReadOnlyRepository<Competency> _competencyReadRepo;

            public Handler(IRepository<CompetencyCategory> competencyCategoryRepo,
                           IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo,
                           IReadOnlyRepository<Competency> competencyReadRepo)
            {
                this._competencyCategoryRepo = competencyCategoryRepo;
                this._competencyCategoryReadRepo = competencyCategoryReadRepo;
                this._competencyReadRepo = competencyReadRepo;
            }

            public Task<Result<int, Error>> Handle(CommandEnvelope<Command, Result<int, Error>> request, CancellationToken cancellationToken)
            {
                Command command = request.Command;

                // This one list serves both the lookup of the target and the renumbering step
                // below, so all changes apply to the same loaded entities.
                var competencyCategoriesList = _competencyCategoryRepo.Find(new CompetencyCategoryByPropertySpecification(command.PropertyId));

                // An id that exists but belongs to another property is not in this list, so it is
                // reported as NotFound under the key "propertyId - categoryId".
                Maybe<CompetencyCategory> competencyCategoryToDelete = competencyCategoriesList.Where(c => c.CategoryId == command.CategoryId).TryFirst();

                if (competencyCategoryToDelete.HasNoValue)
                    return Task.FromResult<Result<int, Error>>(Error.NotFound(nameof(CompetencyCategory), 
                                                                              nameof(CompetencyCategory), 
                                                                              $"{command.PropertyId} - {command.CategoryId}"));


                // Take(3) caps how many competency names the InUse error lists; any count above
                // zero blocks the delete.
                var competenciesReferencingCategory = _competencyReadRepo.Find(new CompetencyByPropertySpecification(command.PropertyId))
                                                                                  .Where(x => x.CategoryId == command.CategoryId)
                                                                                  .Select(x => new { x.CompetencyName, x.CompetencyNameAlternate })
                                                                                  .Take(3).ToList();



                if (competenciesReferencingCategory.Count > 0)
                {
                    // A competency's alternate name is shown only when the flag is set and that
                    // name is not blank. For example, with the flag set and alternate "   ", the
                    // primary name is used.
                    var inUseEntities = competenciesReferencingCategory.Select(x => command.DisplayAlternateNames && !string.IsNullOrWhiteSpace(x.CompetencyNameAlternate)
                                                                                                                ? x.CompetencyNameAlternate
                                                                                                                : x.CompetencyName)
                                                                      .ToList();

                    // The category's own name follows the same rule: the primary name unless the
                    // flag is set and the alternate name is non-blank.
                    var categoryToReport = !command.DisplayAlternateNames || string.IsNullOrWhiteSpace(competencyCategoryToDelete.Value.CategoryNameAlternate) 
                                            ? competencyCategoryToDelete.Value.CategoryName 
                                            : competencyCategoryToDelete.Value.CategoryNameAlternate;

                    return Task.FromResult<Result<int, Error>>(Error.InUse("Category", "Category", categoryToReport!, "Competencies", inUseEntities.ToArray()));
                }

                // Renumbering keeps orders contiguous. With orders 1..4 and order 2 deleted,
                // orders 3 and 4 become 2 and 3. Categories below the deleted one are untouched.
                var competencyCategories = competencyCategoriesList.Where(c => c.CategoryOrder > competencyCategoryToDelete.Value.CategoryOrder)
                                                                   .OrderBy(c => c.CategoryOrder).ToList();

                foreach (var category in competencyCategories)
                    category.ChangeCategoryOrder(category.CategoryOrder - 1);

                // The target is removed only after the checks pass and its neighbours are
                // renumbered, so an error return leaves every entity unchanged.
                _competencyCategoryRepo.Remove(competencyCategoryToDelete.Value);

                // Returns the raw value inside the Id, not the Id object.
                return Task.FromResult<Result<int, Error>>(competencyCategoryToDelete.Value.CategoryId.Value);
            }
        }
    }
}
