/*
 * Models a competency category as its own aggregate, with a name, an optional alternate name and a
 * display order. Factory.Create and UpdateCategory apply the same rules: a non-blank name is
 * required, and the alternate name is required and stored trimmed only when the caller says
 * alternate names are in use. Order changes and the static error builders have no checks of their
 * own, so this type enforces no rules on order.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Competencies
{
    public class CompetencyCategory : AggregateRoot
    {
        /// <summary>
        /// Trims the name as it is stored. Factory.Create is the only caller and checks the name
        /// before calling.
        /// </summary>
        private CompetencyCategory(Id propertyId,
                                  Id categoryId,
                                  int categoryOrder,
                                  string categoryName)
        {
            PropertyId = propertyId;
            CategoryId = categoryId;
            CategoryName = categoryName.Trim();
            CategoryOrder = categoryOrder;
        }

        public Id PropertyId { get; private set; } = null!;
        public Id CategoryId { get; private set; } = null!;

        /// <summary>
        /// Any int is accepted here and in ChangeCategoryOrder; nothing in this type checks
        /// uniqueness or range.
        /// </summary>
        public int CategoryOrder { get; private set; }

        [MaxLength(50)]
        public string CategoryName { get; private set; } = null!;

        [MaxLength(50)]
        public string? CategoryNameAlternate { get; private set; }

        /// <summary>
        /// A missing alternate name, when alternate names are in use, returns an error and changes
        /// nothing. When useAlternateNames is false, the existing alternate name is left unchanged.
        /// </summary>
        public Result<bool, Error> UpdateCategory(string categoryName,
                                                  bool useAlternateNames,
                                                  string categoryNameAlternate)
        {
            if (string.IsNullOrWhiteSpace(categoryName))
                return Error.ValueRequired("CategoryName", "CategoryName");

            if (useAlternateNames)
            {
                if (string.IsNullOrWhiteSpace(categoryNameAlternate))
                    return Error.ValueRequired("categoryNameAlternate", "categoryNameAlternate");
                CategoryNameAlternate = categoryNameAlternate.Trim();
            }
            CategoryName = categoryName.Trim();

            return true;
        }

        public void ChangeCategoryOrder(int categoryOrder)
        {
            CategoryOrder = categoryOrder;
        }

        /// <summary>
        /// Builds an error with the order as its {0} keyword, for callers that reject a move to the
        /// order a category already holds.
        /// </summary>
        public static Error CategoryCantBeMovedToSameCategoryOrder(int categoryOrder)
        {
            return new Error("CategoryOrder", "Category cannot be moved to same category order: {0}",
                new List<ExceptionKeyword> { new(categoryOrder) });
        }

        /// <summary>
        /// Error for callers that receive a category id while competency categories are turned off.
        /// </summary>
        public static Error CategoryMustBeNull()
        {
            return new Error("CategoryId", "Category Id should be null when use competency category is false");
        }

        public static class Factory
        {
            public static Result<CompetencyCategory, Error> Create(Id propertyId,
                                                                   Id categoryId,
                                                                   int categoryOrder,
                                                                   string categoryName,
                                                                   bool useAlternateNames,
                                                                   string categoryNameAlternate)
            {
                if (string.IsNullOrWhiteSpace(categoryName))
                    return Error.ValueRequired("CategoryName", "CategoryName");

                // The category is built before the alternate name is checked. If that check fails,
                // the object is dropped and only the error is returned.
                var category = new CompetencyCategory(propertyId, categoryId, categoryOrder, categoryName);

                if (useAlternateNames)
                {
                    if (string.IsNullOrWhiteSpace(categoryNameAlternate))
                        return Error.ValueRequired("categoryNameAlternate", "categoryNameAlternate");
                    category.CategoryNameAlternate = categoryNameAlternate.Trim();
                }

                return category;
            }
        }
    }
}
