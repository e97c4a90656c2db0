/*
 * Maps AppraisalIndicatorAnswer to its table with a six-column key: the appraisal section
 * (PropertyId, AppraisalId, SectionNumber) plus the competency indicator (CompetencyId,
 * ProficiencyLevelId, IndicatorId). A section therefore holds at most one answer per indicator.
 * Three NoAction foreign keys tie each answer to its section, indicator and rating-scale score.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.RatingScales;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Appraisals;

public class AppraisalIndicatorAnswerConfig : IEntityTypeConfiguration<AppraisalIndicatorAnswer>
{
    public void Configure(EntityTypeBuilder<AppraisalIndicatorAnswer> entity)
    {
        entity.ToTable("AppraisalIndicatorAnswers");

        entity.HasKey(e => new
        {
            e.PropertyId,
            e.AppraisalId,
            e.SectionNumber,
            e.CompetencyId,
            e.ProficiencyLevelId,
            e.IndicatorId
        });

        // The section key is the leading part of the primary key, so unlike the other two
        // relations it gets no separate index here.
        entity.HasOne(d => d.AppraisalSection)
            .WithMany(p => p.AppraisalIndicatorAnswers)
            .HasForeignKey(d => new { d.PropertyId, d.AppraisalId, d.SectionNumber })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalIndicatorAnswers_AppraisalSections");

        entity.HasOne<CompetencyIndicator>()
            .WithMany()
            .HasForeignKey(d => new
            {
                d.PropertyId,
                d.CompetencyId,
                d.ProficiencyLevelId,
                d.IndicatorId
            })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalIndicatorAnswers_CompetencyIndicators");

        entity.HasIndex(e => new
        {
            e.PropertyId,
            e.CompetencyId,
            e.ProficiencyLevelId,
            e.IndicatorId
        })
            .HasDatabaseName("IX_CompetencyIndicator");

        // Score is part of this key, so a recorded score must exist as a row of the chosen rating
        // scale within the same property.
        entity.HasOne<RatingScaleScore>()
            .WithMany()
            .HasForeignKey(d => new { d.PropertyId, d.ScoreScaleId, d.Score })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalIndicatorAnswers_RatingScaleScores");

        entity.HasIndex(e => new { e.PropertyId, e.ScoreScaleId, e.Score })
            .HasDatabaseName("IX_RatingScaleScore");

        // The database supplies false for IsNA whenever EF inserts without a value.
        entity.Property(b => b.IsNA).HasDefaultValue(false);
    }
}
