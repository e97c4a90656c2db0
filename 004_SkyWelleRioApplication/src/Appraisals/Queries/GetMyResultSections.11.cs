/*
 * Builds a flat list of section-based appraisal answers for one property, one row per answer. The
 * handler loads the property (throwing if it is missing), the sections, appraisals, score scale
 * entries and forms it needs, then joins them with a single LINQ query. Each row combines an
 * answer with its section, indicator, appraisal, an optional score description and the form's
 * appraisal type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain;
using Sky.WelleRio.Resources.Properties;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Globalization;
using static Sky.WelleRio.Domain.Appraisals.AppraisalMethodEnum;
using MediatR;

namespace Sky.WelleRio.Application.Appraisals.Queries
{
    public static partial class GetMyResultSections
    {
        #region Handler

        // ReSharper disable once ClassNeverInstantiated.Global
        public sealed partial class Handler
            : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            /// <summary>
            /// Returns the joined rows as a success result through the implicit list-to-Result
            /// conversion. A missing property is thrown as an Error rather than returned as a
            /// failure.
            /// </summary>
            public async Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request,
               CancellationToken cancellationToken)
            {
                var query = request.Query;

                // When true, section names use the alternate title, so rows follow the resolved
                // culture.
                var useAlternateNames =
                    CultureManager.CurrentCulture.Resolved == CultureResource.SecondaryCultureCode;

                // A null property stops the handler here, because every later lookup filters on
                // its fields.
                var property =
                    await unitOfWork.Properties.GetAsync(query.PropertyId, true)
                    ??
                    throw new Error(Resource.InputValidationError, Resource.PropertyNotFoundError);

                // Only sections with the Sectionbased method whose form id equals the property's
                // RefAppraisalTypeId as an int are kept.
                var sections = await unitOfWork.AppraisalSections.FindAsync
                (
                    s =>
                        s.AppraisalMethodId == Sectionbased &&
                        s.RefAppraisalFormId == property.RefAppraisalTypeId.ToInt()
                );

                var appraisals = await unitOfWork.Appraisals.FindAsync
                (
                    a =>
                        a.PropertyId == property.Id
                );

                // Every score scale entry is loaded. Property and scale filtering happens later,
                // inside the join.
                var scoreScales =
                    from scoreScaleScore in await unitOfWork.ScoreScaleScores.GetAllAsync()
                    select new
                    {
                        scoreScaleScore.PropertyId,
                        scoreScaleScore.ScoreScaleId,
                        scoreScaleScore.Score,
                        scoreScaleScore.ScoreScaleDescription
                    };

                // If no form matches the property's AppraisalFormId, the final cross join yields
                // no rows. Two matching forms would duplicate every row.
                var forms =
                    from appraisalForm in await unitOfWork.AppraisalForms.FindAsync(f => f.Id == property.AppraisalFormId)
                    select new
                    {
                        appraisalForm.Id,
                        appraisalForm.AppraisalTypeId
                    };

                // Answers come from the section's own indicators and must belong to the property.
                // The inner join drops answers with no matching appraisal. Score scale matches are
                // filtered to the query's property and the property's competency rating scale.
                // DefaultIfEmpty keeps the answer when nothing matches. For example, an answer
                // scoring 3 with no entry for that scale still yields a row, with a null
                // ScoreScaleDescription.
                var results =
                    from section in sections
                    from answer in section.Indicators.SelectMany(i => i.Answers.Select(a => a.Answer))
                    where answer.PropertyId == property.Id
                    join appraisal in appraisals
                        on answer.AppraisalId equals appraisal.AppraisalId
                    from indicator in
                        from i in section.Indicators
                        where i.Id == answer.IndicatorId
                        select new
                        {
                            i.Id,
                            i.IndicatorName
                        }
                    join score in scoreScales
                        on answer.Score equals score.Score into scoreScaleMatches
                    from scoreScale in scoreScaleMatches
                        .Where(x => x.PropertyId == query.PropertyId &&
                                    x.ScoreScaleId == property.PropertyPreferences.CompetencyRatingScaleId)
                        .DefaultIfEmpty()
                    from form in forms
                    select new Data
                    {
                        // A blank alternate title falls back to SectionTitle even when
                        // useAlternateNames is true. A null answer score stays null.
                        PropertyId = answer.PropertyId,
                        AppraisalKey = answer.AppraisalId,
                        SectionNumber = answer.SectionNumber,
                        SectionName = useAlternateNames && !string.IsNullOrWhiteSpace(section.SectionTitleAlternate)
                            ? section.SectionTitleAlternate
                            : section.SectionTitle,
                        IndicatorId = answer.IndicatorId,
                        IndicatorNumber = answer.IndicatorNumber,
                        IndicatorName = indicator.IndicatorName,
                        CompetencyId = answer.CompetencyId,
                        ProficiencyLevelId = answer.ProficiencyLevelId,
                        Weight = answer.Weight,
                        IsNA = answer.IsNA,
                        Notes = answer.Notes,
                        Score = answer.Score != null ? (decimal?)answer.Score.Value : default,
                        ScoreScaleId = answer.ScoreScaleId,
                        SectionTypeId = section.AppraisalMethodId,
                        ScoreScaleDescription = scoreScale?.ScoreScaleDescription,
                        AppraiserUserId = appraisal.AppraiserUserId,
                        OverallScore = appraisal.OverallScore,
                        SectionOverallWeight = appraisal.Weight,
                        AppraisalTypeId = form.AppraisalTypeId,
                    };

                // The deferred query is enumerated here, so all the joins run at this point.
                return results.ToList();
            }
        }
        #endregion
    }
}
