/*
 * Defines the request body for adding a Likert rating scale with its list of labelled scores, plus
 * the FluentValidation rules for it. The request validator checks the top-level fields and hands
 * each entry of RatingScaleScores to RatingScaleScoreValidator, so one validation run covers the
 * scale and every score.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.RatingScales.Contracts;

public class AddLikertRatingScaleRequest
{
    public int PropertyId { get; set; }
    public string RatingScaleName { get; set; } = null!;
    public string? RatingScaleNameAlternate { get; set; }
    public int NumberOfScores { get; set; }
    public List<RatingScaleScore> RatingScaleScores { get; set; } = null!;
}

public class RatingScaleScore
{
    public string Description { get; set; } = null!;
    public string? DescriptionAlternate { get; set; }
    public int Score { get; set; }
}

public class AddLikertRatingScaleRequestValidator : AbstractValidator<AddLikertRatingScaleRequest>
{
    public AddLikertRatingScaleRequestValidator()
    {
        // Stop ends each RuleFor chain at its first failure, so an empty name reports only the
        // NotEmpty error and not a length error as well.
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.PropertyId)
            .NotNull()
            .MustBeValueObject(id => Id.Create(id, nameof(AddLikertRatingScaleRequest.PropertyId)));

        RuleFor(x => x.RatingScaleName)
            .NotEmpty()
            .MaximumLength(30);

        // The alternate name is optional: MaximumLength lets null through and only limits a value
        // that is given.
        RuleFor(x => x.RatingScaleNameAlternate)
            .MaximumLength(30);

        RuleFor(x => x.NumberOfScores)
            .NotNull();

        RuleFor(x => x.RatingScaleScores)
            .NotEmpty();

        // Each score is checked by its own validator, and its errors are reported against that
        // entry's index, such as RatingScaleScores[0].Description.
        RuleForEach(x => x.RatingScaleScores)
            .SetValidator(new RatingScaleScoreValidator());
    }
}

public class RatingScaleScoreValidator : AbstractValidator<RatingScaleScore>
{
    public RatingScaleScoreValidator()
    {
        RuleLevelCascadeMode = CascadeMode.Stop;

        RuleFor(x => x)
            .NotEmpty();

        RuleFor(x => x.Description)
            .NotEmpty()
            .MaximumLength(50);

        RuleFor(x => x.DescriptionAlternate)
            .MaximumLength(50);

        // Zero is allowed: a score of 0 passes and -1 fails.
        RuleFor(x => x.Score)
            .NotNull()
            .GreaterThanOrEqualTo(0);
    }
}
