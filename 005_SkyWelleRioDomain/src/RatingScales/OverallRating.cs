using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.RatingScales
{
    /// <summary>
    /// Represents an overall rating in the system, the term "overall rating" that is used in the documentation, source code and database
    /// may be interchanged with the term "overall rating limit" or "overall ratings limits".
    /// It has a name, name alternate, color, and a limit value.
    /// </summary>
    public class OverallRating : AggregateRoot
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OverallRating"/> class. for EfCore.
        /// </summary>
        public OverallRating() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OverallRating"/> class.
        /// </summary>
        /// <param name="propertyId"></param>
        /// <param name="ratingId"></param>
        /// <param name="ratingName"></param>
        /// <param name="overallRatingLimit"></param>
        /// <param name="color"></param>
        private OverallRating(Id propertyId,
                              Id ratingId,
                              string ratingName,
                              int overallRatingLimit,
                              Color? color)
            : base()
        {
            (PropertyId, OverallRatingId, OverallRatingName, OverallRatingLimit, Color) = (propertyId,
                                                                                           ratingId,
                                                                                           ratingName.Trim(),
                                                                                           overallRatingLimit,
                                                                                           color!);
        }

        /// <summary>
        /// Gets or Sets Property Id.
        /// </summary>
        public Id PropertyId { get; private set; } = default!;

        /// <summary>
        /// Gets or sets the unique identifier for the overall rating.
        /// </summary>
        public Id OverallRatingId { get; private set; }

        /// <summary>
        /// Gets the name of the overall rating.
        /// </summary>
        [MaxLength(20)]
        public string? OverallRatingName { get; private set; }

        /// <summary>
        /// Gets the alternate name of the overall rating.
        /// </summary>
        [MaxLength(20)]
        public string? OverallRatingNameAlternate { get; private set; }

        /// <summary>
        /// Gets the maximum allowed value for the overall rating.
        /// </summary>
        public int OverallRatingLimit { get; private set; }

        /// <summary>
        /// Gets the color associated with the overall rating.
        /// </summary>
        [MaxLength(7)]
        public Color? Color { get; private set; }

        /// <summary>
        /// These error builders are not used inside this class; the 100 limit, the 2 to 10 count
        /// and the score-only rules are meant to be checked by callers over the whole set of
        /// overall ratings.
        /// </summary>
        public static Error InvalidOverallRatingLimit() => new Error(nameof(OverallRating), "One of overall rating limit must be 100");
        public static Error InvalidNumberOfrating() => new Error(nameof(OverallRating), "Number of overall rating should be in range [ 2 , 10 ]");

        public static Error MustBeEmpty() => new Error(nameof(OverallRating), "Overall rating must be empty with score only mode");

        /// <summary>
        /// Factory class for creating instances of <see cref="OverallRating"/>.
        /// </summary>
        public static class Factory
        {
            /// <summary>
            ///Create OverallRating Instance.
            /// </summary>
            /// <param name="propertyId"></param>
            /// <param name="overallRatingId"></param>
            /// <param name="overallRatingName"></param>
            /// <param name="overallRatingLimit"></param>
            /// <param name="color"></param>
            /// <param name="overallRatingNameAlternate"></param>
            /// <param name="useAlternateNames"></param>
            /// <returns></returns>
            public static Result<OverallRating, Error> Create(Id propertyId,
                                                              Id overallRatingId,
                                                              string overallRatingName,
                                                              int overallRatingLimit,
                                                              Color? color,
                                                              string? overallRatingNameAlternate,
                                                              bool useAlternateNames)
            {
                // A name made only of spaces is rejected here, before the constructor trims it, so
                // a stored name is never empty.
                if (string.IsNullOrWhiteSpace(overallRatingName))
                    return Error.ValueRequired(nameof(OverallRatingName), nameof(OverallRatingName));

                // The limit and the colour are not checked here; any int, including a negative
                // one, is accepted.
                OverallRating overallRating = new(propertyId,
                                                  overallRatingId,
                                                  overallRatingName,
                                                  overallRatingLimit,
                                                  color);

                // The alternate name is stored only when alternate names are enabled. Otherwise it
                // stays null, even if a value was passed in.
                if (useAlternateNames)
                {
                    // After this check the value cannot be blank, so the null branch of the next
                    // line is never taken; the effect is that the value is always trimmed.
                    if (string.IsNullOrWhiteSpace(overallRatingNameAlternate))
                        return Error.ValueRequired(nameof(OverallRatingNameAlternate), nameof(OverallRatingNameAlternate));

                    overallRating.OverallRatingNameAlternate = string.IsNullOrWhiteSpace(overallRatingNameAlternate) ? null :
                                                                                                                     overallRatingNameAlternate.Trim();

                }
                return overallRating;
            }
        }
    }
}
