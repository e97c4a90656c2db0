/*
 * Moves a competency category to another position in its property's ordering and shifts the
 * categories between the old and new positions by one. The Handler loads all categories of the
 * property sorted by order. CanHandle checks the request, and only then are orders rewritten. The
 * rewrite uses list indexes taken from order numbers, so it relies on orders running contiguously
 * from 1, with order k at index k-1. Success returns true.
 */
using System;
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
    public class MoveCompetencyCategory
    {
        /// <summary>
        /// Built through Create; its setters stay public, so dispatch code may change values after
        /// creation.
        /// </summary>
        public class Command : ICommand<Result<bool, Error>>
        {
            private Command(Id propertyId, Id currentCategoryId, int moveToCategoryOrder)
            {
                this.PropertyId = propertyId;
                this.CurrentCategoryId = currentCategoryId;
                this.MoveToCategoryOrder = moveToCategoryOrder;
            }

            public Id PropertyId { get; set; }
            public Id CurrentCategoryId { get; set; }
            public int MoveToCategoryOrder { get; set; }
            
            public static Command Create(Id propertyId, Id currentCategoryId, int moveToCategoryOrder)
            {
                return new Command(propertyId, currentCategoryId, moveToCategoryOrder);
            }
        }

        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            private readonly IRepository<CompetencyCategory> _competencyCategoryRepo;

            public Handler(IRepository<CompetencyCategory> competencyCategoryRepo)
            {
                this._competencyCategoryRepo = competencyCategoryRepo;
            }

            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {
                Command command = request.Command;

                var competencyCategoriesList = _competencyCategoryRepo.Find(new CompetencyCategoryByPropertySpecification(command.PropertyId))
                                                                           .OrderBy(c => c.CategoryOrder)
                                                                           .ToList();

                // CanHandle must pass before any index arithmetic. Otherwise a bad target order
                // would index outside the list.
                var canHandleCheckResult = CanHandle(command, competencyCategoriesList);

                if (canHandleCheckResult.IsFailure)
                    return Task.FromResult<Result<bool, Error>>(canHandleCheckResult.Error);

                // First cannot throw here, because CanHandle has already found this category.
                var currentCategoryOrder = competencyCategoriesList.Where(c => c.CategoryId == command.CurrentCategoryId).First().CategoryOrder;           

                // Converts the two orders into list indexes for the span being shifted. For
                // example, orders 2 and 4 give indexes 1 and 3.
                var firstIndex = Math.Min(currentCategoryOrder, command.MoveToCategoryOrder) - 1;
                var lastIndex = Math.Max(currentCategoryOrder, command.MoveToCategoryOrder) - 1;

                // Moving later, e.g. from 2 to 4: items at indexes 2..3 (orders 3, 4) become 2 and
                // 3, then the moved item at index 1 becomes 4.
                if (command.MoveToCategoryOrder > currentCategoryOrder)
                {
                    for (int i = firstIndex + 1; i <= lastIndex; i++)
                        competencyCategoriesList[i].ChangeCategoryOrder(competencyCategoriesList[i].CategoryOrder - 1);

                    competencyCategoriesList[firstIndex].ChangeCategoryOrder(command.MoveToCategoryOrder);
                }
                else
                {
                    // Moving earlier, e.g. from 4 to 2: items at indexes 1..2 (orders 2, 3) become
                    // 3 and 4, then the moved item at index 3 becomes 2.
                    for (int i = firstIndex; i < lastIndex; i++)
                        competencyCategoriesList[i].ChangeCategoryOrder(competencyCategoriesList[i].CategoryOrder + 1);

                    competencyCategoriesList[lastIndex].ChangeCategoryOrder(command.MoveToCategoryOrder);
                }

                return Task.FromResult<Result<bool, Error>>(true);
            }

            /// <summary>
            /// Validates in order: the category exists in this property, some category holds the
            /// target order, and the two orders differ. The first failure is returned.
            /// </summary>
            private Result<bool, Error> CanHandle(Command command, List<CompetencyCategory> competencyCategoriesList)
            {
                Maybe<CompetencyCategory> currentCategory = competencyCategoriesList.Where(c => c.CategoryId == command.CurrentCategoryId).TryFirst();

                if (currentCategory.HasNoValue)
                    return Error.NotFound(nameof(CompetencyCategory), nameof(CompetencyCategory), $"{command.PropertyId} - {command.CurrentCategoryId}");

                // Requiring an existing category at the target order keeps the move within the
                // current range of orders.
                Maybe<CompetencyCategory> moveToCategory = competencyCategoriesList.Where(c => c.CategoryOrder == command.MoveToCategoryOrder).TryFirst();

                if (moveToCategory.HasNoValue)
                    return Error.NotFound(nameof(CompetencyCategory.CategoryOrder), nameof(CompetencyCategory.CategoryOrder), command.MoveToCategoryOrder);


                // A move onto its own position is rejected with a domain error rather than treated
                // as a no-op.
                if (currentCategory.Value.CategoryOrder == moveToCategory.Value.CategoryOrder)
                    return CompetencyCategory.CategoryCantBeMovedToSameCategoryOrder(currentCategory.Value.CategoryOrder);

                return true;
            }
        }
    }
}
