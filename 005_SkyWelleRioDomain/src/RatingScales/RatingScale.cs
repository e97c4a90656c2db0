/*
 * RatingScale is an aggregate that owns a list of RatingScaleScore entries and is built or changed
 * in one of two ways. A Likert scale takes caller-supplied RatingScaleScoreInfo items, which are
 * checked for count, duplicates and alternate text before they become scores. A Numeric scale
 * generates its scores from a NumericScale range and step. Both the factories and the Update
 * methods check names and score counts first and return an Error result on the first failed rule.
 * Only after the checks pass do they mutate the scale. Scores are cleared and rebuilt only when
 * the incoming set or range differs from the stored one.
 */
using CSharpFunctionalExtensions;
using System.ComponentModel.DataAnnotations;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.RatingScales;

public class RatingScale : AggregateRoot
{
    #region Properties

    public Id PropertyId { get; private set; }
    
    public Id RatingScaleId { get; private set; }

    public Id RatingScaleTypeId { get; private set; }

    [MaxLength(30)]
    public string? RatingScaleName { get; private set; } = null;
    
    [MaxLength(30)]
    public string? RatingScaleNameAlternate { get; private set; }

    public int? NumberOfScores { get; private set; }
    
    public NumericScale NumericScale { get; private set; }
    
    public Id EmojiSetId { get; private set; }

    /// <summary>
    /// The backing list is only changed by the constructor, AddRatingScaleScore,
    /// DeleteRatingScaleScores and the numeric update; RatingScaleScores hands out a fresh copy on
    /// every read, so callers cannot alter it.
    /// </summary>
    private readonly List<RatingScaleScore> ratingScaleScores = new List<RatingScaleScore>();
    public virtual IReadOnlyList<RatingScaleScore> RatingScaleScores => ratingScaleScores.ToList();

    #endregion

    #region Constructors

    private RatingScale()
    {
    }
    
    /// <summary>
    /// RatingScaleName is trimmed here, while the alternate name and NumericScale are assigned by
    /// the factories after construction.
    /// </summary>
    private RatingScale(Id propertyId, Id ratingScaleId, string ratingScaleName, Id ratingScaleTypeId, int numberOfScores, List<RatingScaleScore> ratingScaleScores, bool isUseAlternateNames)
    {
        PropertyId = propertyId;
        RatingScaleId = ratingScaleId;
        RatingScaleName = ratingScaleName.Trim();
        RatingScaleTypeId = ratingScaleTypeId;
        NumberOfScores = numberOfScores;
        this.ratingScaleScores.AddRange(ratingScaleScores);
    }
    
    #endregion
    
    #region Business Methods

    /// <summary>
    /// Only a Likert scale may be updated this way. The rules run in a fixed order: name, alternate
    /// name, a non-empty list, a count of 1 to 10, a count that matches the list, and then
    /// duplicate checks. No field changes until every one of them passes.
    /// </summary>
    public Result<bool, Error> UpdateLikertRatingScale(string ratingScaleName, int numberOfScores, List<RatingScaleScoreInfo> ratingScaleScoresInfo, string ratingScaleNameAlternate, bool isUseAlternateNames)
    {
        if (RatingScaleTypeId != RatingScaleType.Likert )
            return RatingScalingTypeUnSupported();
            
        if (string.IsNullOrWhiteSpace(ratingScaleName))
            return Error.ValueRequired(nameof(RatingScaleName), nameof(RatingScaleName));

        if (isUseAlternateNames && string.IsNullOrWhiteSpace(ratingScaleNameAlternate))
            return Error.ValueRequired(nameof(RatingScaleNameAlternate), nameof(RatingScaleNameAlternate));

        if(!ratingScaleScoresInfo.Any())
            return RatingScaleMustHaveRatingScaleScores();

        if (numberOfScores is <= 0 or > 10)
            return Error.ValueOutOfRange(nameof(NumberOfScores), nameof(NumberOfScores), 1, 10);
        
        // For example, numberOfScores 5 with four info items fails here even though 5 is within
        // range.
        if (numberOfScores != ratingScaleScoresInfo.Count)
            return InvalidNumberOfScores(nameof(RatingScaleScores));

        var validation = ValidateRatingScaleScores(ratingScaleScoresInfo, isUseAlternateNames);
        if (validation.IsFailure)
            return validation.Error;
            
        // Update Fields
        RatingScaleName = ratingScaleName.Trim();
        NumberOfScores = numberOfScores;
        if (isUseAlternateNames)
            RatingScaleNameAlternate = string.IsNullOrWhiteSpace(ratingScaleNameAlternate) ? null : ratingScaleNameAlternate.Trim();

        // Update Scores
        var hasChanged = !RatingScaleScores.Select(a => new { a.Score, a.Description, a.DescriptionAlternate }).OrderBy(x => x.Score)
            .SequenceEqual(ratingScaleScoresInfo.Select(a => new { a.Score, a.Description, a.DescriptionAlternate }).OrderBy(x => x.Score));
        
        // The stored scores and the incoming infos are each projected to (Score, Description,
        // DescriptionAlternate) and sorted by Score, so a reordered but identical list counts as
        // unchanged and the existing entities are kept; any difference in text or values rebuilds
        // the whole list.
        if (hasChanged)
        {
            DeleteRatingScaleScores();

            foreach (var info in ratingScaleScoresInfo)
            {
                var ratingScaleScore = RatingScaleScore.Factory.Create(PropertyId, RatingScaleId, info.Score, info.Description, info.DescriptionAlternate, isUseAlternateNames);
                    
                if(ratingScaleScore.IsFailure)
                    return ratingScaleScore.Error;
                    
                AddRatingScaleScore(ratingScaleScore.Value);
            }
        }
      
        return true;
    }

    /// <summary>
    /// Only a Numeric scale may be updated this way. The range's score count must lie between 1 and
    /// 11, one more than the Likert limit. The scores are regenerated only when the NumericScale
    /// differs from the stored one, and NumberOfScores is recomputed in that same branch.
    /// </summary>
    public Result<bool, Error> UpdateNumericRatingScale(string ratingScaleName, NumericScale numericScale, string ratingScaleNameAlternate, bool isUseAlternateNames)
    {
        if (RatingScaleTypeId != RatingScaleType.Numeric )
            return RatingScalingTypeUnSupported();

        if (numericScale.GetNumberOfScores() is <= 0 or > 11)
            return Error.ValueOutOfRange(nameof(NumberOfScores), nameof(NumberOfScores), 1, 11);
        
        if (string.IsNullOrWhiteSpace(ratingScaleName))
            return Error.ValueRequired(nameof(RatingScaleName), nameof(RatingScaleName));
        
        if (isUseAlternateNames && string.IsNullOrWhiteSpace(ratingScaleNameAlternate))
            return Error.ValueRequired(nameof(RatingScaleNameAlternate), nameof(RatingScaleNameAlternate));
        
        // Update Scores
        if (NumericScale != numericScale)
        {
            DeleteRatingScaleScores();

            NumberOfScores = numericScale.GetNumberOfScores();
            
            var ratingScaleScore = CreateRatingScaleScores(PropertyId, RatingScaleId, numericScale, isUseAlternateNames);
            
            ratingScaleScores.AddRange(ratingScaleScore);
        }
        
        // Update Fields
        RatingScaleName = ratingScaleName.Trim();
        // The new scale is stored after the comparison above, because assigning it first would
        // make the != check always see an equal value.
        NumericScale = numericScale;
        if (isUseAlternateNames)
            RatingScaleNameAlternate = string.IsNullOrWhiteSpace(ratingScaleNameAlternate) ? null : ratingScaleNameAlternate.Trim();

        return true;
    }

    private void AddRatingScaleScore(RatingScaleScore score)
    {
        ratingScaleScores.Add(score);
    }

    /// <summary>
    /// Clears every score; both Likert and Numeric updates call this before re-adding a full new
    /// set.
    /// </summary>
    public void DeleteRatingScaleScores()
    {
        ratingScaleScores.Clear();
    }
    
    #endregion

    #region Factory
    
    public static class Factory
    {
        /// <summary>
        /// Runs the same checks as UpdateLikertRatingScale, except the type check, and in a
        /// slightly different order. Each info then becomes a RatingScaleScore through
        /// RatingScaleScore.Factory.Create, and the first failure there is returned. The scale is
        /// created with the Likert type and the checked count.
        /// </summary>
        public static Result<RatingScale, Error> CreateLikertRatingScale(Id propertyId, Id ratingScaleId, string ratingScaleName, int numberOfScores, List<RatingScaleScoreInfo> ratingScaleScoresInfo, string ratingScaleNameAlternate, bool isUseAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(ratingScaleName))
                return Error.ValueRequired(nameof(RatingScaleName), nameof(RatingScaleName));

            if (isUseAlternateNames && string.IsNullOrWhiteSpace(ratingScaleNameAlternate))
                return Error.ValueRequired(nameof(RatingScaleNameAlternate), nameof(RatingScaleNameAlternate));

            if (numberOfScores is <= 0 or > 10)
                return Error.ValueOutOfRange(nameof(NumberOfScores), nameof(NumberOfScores), 1, 10);
            
            if(!ratingScaleScoresInfo.Any())
                return RatingScale.RatingScaleMustHaveRatingScaleScores();

            if (numberOfScores != ratingScaleScoresInfo.Count)
                return RatingScale.InvalidNumberOfScores(nameof(RatingScaleScores));

            Result<bool, Error> validation = RatingScale.ValidateRatingScaleScores(ratingScaleScoresInfo, isUseAlternateNames);
            if (validation.IsFailure)
                return validation.Error;
            
            var ratingScaleScores = new List<RatingScaleScore>();
            foreach (var info in ratingScaleScoresInfo)
            {
                var ratingScaleScore = RatingScaleScore.Factory.Create(propertyId, ratingScaleId, info.Score, info.Description, info.DescriptionAlternate, isUseAlternateNames);
                    
                if(ratingScaleScore.IsFailure)
                    return ratingScaleScore.Error;
                
                ratingScaleScores.Add(ratingScaleScore.Value);
            }
            
            var ratingScale = new RatingScale(
                propertyId: propertyId,
                ratingScaleId: ratingScaleId,
                ratingScaleName: ratingScaleName,
                ratingScaleTypeId: RatingScaleType.Likert, // Likert Rating,
                numberOfScores: numberOfScores,
                ratingScaleScores: ratingScaleScores,
                isUseAlternateNames: isUseAlternateNames);

            // The alternate name is set after construction because the constructor does not store
            // it.
            if (isUseAlternateNames)
                ratingScale.RatingScaleNameAlternate = string.IsNullOrWhiteSpace(ratingScaleNameAlternate) ? null : ratingScaleNameAlternate.Trim();
            
            return ratingScale;
        }

        /// <summary>
        /// Builds a Numeric scale whose scores and NumberOfScores both come from numericScale, so
        /// the caller supplies no score list; NumericScale itself is assigned after construction.
        /// </summary>
        public static Result<RatingScale, Error> CreateNumericRatingScale(Id propertyId, Id ratingScaleId, string ratingScaleName, NumericScale numericScale, string ratingScaleNameAlternate, bool isUseAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(ratingScaleName))
                return Error.ValueRequired(nameof(RatingScaleName), nameof(RatingScaleName));

            if (numericScale.GetNumberOfScores() is <= 0 or > 11)
                return Error.ValueOutOfRange(nameof(NumberOfScores), nameof(NumberOfScores), 1, 11);

            if (isUseAlternateNames && string.IsNullOrWhiteSpace(ratingScaleNameAlternate))
                return Error.ValueRequired(nameof(RatingScaleNameAlternate), nameof(RatingScaleNameAlternate));

            var ratingScaleScores = RatingScale.CreateRatingScaleScores(propertyId, ratingScaleId, numericScale, isUseAlternateNames);
            
            var ratingScale = new RatingScale(
                propertyId: propertyId,
                ratingScaleId: ratingScaleId,
                ratingScaleName: ratingScaleName,
                ratingScaleTypeId: RatingScaleType.Numeric, // Numeric Rating
                numberOfScores: numericScale.GetNumberOfScores(),
                ratingScaleScores: ratingScaleScores,
                isUseAlternateNames: isUseAlternateNames);
            
            if (isUseAlternateNames)
                ratingScale.RatingScaleNameAlternate = string.IsNullOrWhiteSpace(ratingScaleNameAlternate) ? null : ratingScaleNameAlternate.Trim();
            
            ratingScale.NumericScale = numericScale;
            
            return ratingScale;
        }
    }
    
    /// <summary>
    /// Generates one score per step from the lower to the upper bound inclusive, using the number's
    /// text as both description and alternate description. For example, RangeFrom 10, RangeTo 0 and
    /// StepSize 2 give scores 0, 2, 4, 6, 8 and 10.
    /// </summary>
    private static List<RatingScaleScore> CreateRatingScaleScores(Id propertyId, Id ratingScaleId, NumericScale numericScale, bool isUseAlternateNames)
    {
        var ratingScaleScores = new List<RatingScaleScore>();
        
        // The bounds are swapped when RangeFrom is larger, so a descending range still loops
        // upward.
        var min = numericScale.RangeTo > numericScale.RangeFrom ? numericScale.RangeFrom : numericScale.RangeTo;
        var max = numericScale.RangeTo < numericScale.RangeFrom ? numericScale.RangeFrom : numericScale.RangeTo;
        
        for (int i = min!.Value; i <= max!.Value; i += numericScale.StepSize!.Value)
        {
            // Score.Of throws InvalidCastException for a negative value, so a range that reaches
            // below zero fails here instead of returning an Error.
            var score = RatingScaleScore.Factory.Create(propertyId, ratingScaleId, Score.Of(i), i.ToString(), i.ToString(), isUseAlternateNames);
            
            ratingScaleScores.Add(score.Value);
        }
        
        return ratingScaleScores;
    }
    
    #endregion

    #region Operation Result
    
    /// <summary>
    /// Checks a Likert score list for repeated scores first, then for repeated descriptions. When
    /// alternate names are on, it also checks that every alternate description is filled and that
    /// none repeat. It returns the first problem found as an Error.
    /// </summary>
    private static Result<bool, Error> ValidateRatingScaleScores(List<RatingScaleScoreInfo> ratingScaleScores, bool isUseAlternateNames)
    {
        var duplicatedScore = ratingScaleScores.GroupBy(s => s.Score).FirstOrDefault(c => c.Count() > 1);
        if (duplicatedScore != null)
            return Error.ValueAlreadyExist(nameof(Score), nameof(Score), duplicatedScore.Key.ToString()!);

        // Descriptions are compared after trimming and lower-casing, so "Good" and " good " count
        // as the same description.
        var duplicatedDescription = ratingScaleScores.GroupBy(s => s.Description.Trim().ToLower()).FirstOrDefault(c => c.Count() > 1);
        if (duplicatedDescription != null)
            return Error.ValueAlreadyExist(nameof(RatingScaleScoreInfo.Description), nameof(RatingScaleScoreInfo.Description), duplicatedDescription.Key.ToString()!);

        if (isUseAlternateNames)
        {
            var haveScoreIsEmptyDescription = ratingScaleScores.Any(s => string.IsNullOrWhiteSpace(s.DescriptionAlternate));
            if (haveScoreIsEmptyDescription)
                return Error.ValueRequired(nameof(RatingScaleScoreInfo.DescriptionAlternate), nameof(RatingScaleScoreInfo.DescriptionAlternate));
            
            var duplicatedDescriptionAlternate = ratingScaleScores.GroupBy(s => s.DescriptionAlternate.Trim().ToLower()).FirstOrDefault(c => c.Count() > 1);
            if (duplicatedDescriptionAlternate != null)
                return Error.ValueAlreadyExist(nameof(RatingScaleScoreInfo.DescriptionAlternate), nameof(RatingScaleScoreInfo.DescriptionAlternate), duplicatedDescriptionAlternate.Key.ToString()!);
        }

        return true;
    }
    
    /// <summary>
    /// These three build the domain-specific errors returned above; InvalidNumberOfScores takes the
    /// field name to report as its source.
    /// </summary>
    public static Error InvalidNumberOfScores(string source) => new Error(source, "No. of scores does not match entered scores");
    public static Error RatingScaleMustHaveRatingScaleScores() => new Error("Competency", "Rating scale must have at least one score");
    public static Error RatingScalingTypeUnSupported() => new Error("RatingScale", "Rating scale type unsupported");
    
    #endregion
}

/// <summary>
/// A RatingScaleScore is a single point on a rating scale: a Score value, a description and an
/// optional alternate description, tied to the scale's property and scale ids.
/// </summary>
public class RatingScaleScore: Sky.NetCore.Model.Entity
{
    #region Properties
    
    public Id PropertyId { get; private set; }

    public Id RatingScaleId { get; private set; }
    
    public Score Score { get; private set; }

    [MaxLength(50)]
    public string? Description { get; private set; } = null;
    
    [MaxLength(50)]
    public string? DescriptionAlternate { get; private set; }

    #endregion

    #region Constructors
    
    /// <summary>
    /// The description is trimmed on construction.
    /// </summary>
    public RatingScaleScore(Id propertyId, Id ratingScaleId, Score score, string description)
    {
        PropertyId = propertyId;
        RatingScaleId = ratingScaleId;
        Score = score;
        Description = description.Trim();
    }
    
    #endregion

    #region Factory
    
    public static class Factory
    {
        /// <summary>
        /// Rejects a blank description, and rejects a blank alternate description when alternate
        /// names are on. When the flag is false the alternate description is ignored and stays
        /// null.
        /// </summary>
        public static Result<RatingScaleScore, Error> Create(Id propertyId, Id ratingScaleId, Score score, string description, string descriptionAlternate, bool isUseAlternateNames)
        {
            if (string.IsNullOrWhiteSpace(description))
                return Error.ValueRequired(nameof(Description), nameof(Description));

            if (isUseAlternateNames && string.IsNullOrWhiteSpace(descriptionAlternate))
                return Error.ValueRequired(nameof(DescriptionAlternate), nameof(DescriptionAlternate));
            
            var ratingScaleScore = new RatingScaleScore(propertyId, ratingScaleId, score, description);
            
            // The alternate description is stored exactly as given, with no trimming, unlike
            // Description.
            if (isUseAlternateNames)
                ratingScaleScore.DescriptionAlternate = descriptionAlternate;
            
            return ratingScaleScore;
        }
    }
    
    #endregion
}

/// <summary>
/// A RatingScaleScoreInfo carries the caller's input for one Likert score before it becomes a
/// RatingScaleScore entity.
/// </summary>
public class RatingScaleScoreInfo : CSharpFunctionalExtensions.ValueObject
{
    #region Properties
    
    public Score Score { get; private set; }

    public string? Description { get; private set; } = null;
    
    public string? DescriptionAlternate { get; private set; }

    #endregion
    
    #region Constructors
    
    private RatingScaleScoreInfo(Score score, string? description)
    {
        Score = score;
        Description = description;
    }
    
    #endregion

    #region Factory
    
    /// <summary>
    /// DescriptionAlternate is assigned whether or not alternate names are used; RatingScale
    /// decides later whether to keep it.
    /// </summary>
    public static RatingScaleScoreInfo Create(Score score, string description, string descriptionAlternate)
    {
        var ratingScaleScoreInfo = new RatingScaleScoreInfo(score, description);
        
        ratingScaleScoreInfo.DescriptionAlternate = descriptionAlternate;
        
        return ratingScaleScoreInfo;
    }
    
    #endregion
    
    #region Operation Result
    
    /// <summary>
    /// Equality uses only Score, so two infos with the same score but different descriptions
    /// compare equal; RatingScale's change check therefore projects all three fields instead of
    /// relying on this.
    /// </summary>
    protected override IEnumerable<IComparable> GetEqualityComponents()
    {
        yield return Score;
    }
    
    #endregion
}
