/*
 * Maps CompetencyProficiencyLevel, keyed by property, competency and proficiency level, and links
 * each row to its Competency, to a ProficiencyLevel and to the RatingScaleScore that is its
 * passing score.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Competencies;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Competencies
{
    public class CompetencyProficiencyLevelConfig : IEntityTypeConfiguration<CompetencyProficiencyLevel>
    {
        public void Configure(EntityTypeBuilder<CompetencyProficiencyLevel> entity)
        {
            entity.ToTable("CompetencyProficiencyLevels");

            entity.HasKey(e => new { e.PropertyId, e.CompetencyId, e.ProficiencyLevelId });

            // The (PropertyId, CompetencyId) key prefix doubles as this foreign key, so it needs
            // no index of its own, unlike the two links below.
            entity.HasOne<Competency>()
                .WithMany(e => e.CompetencyProficiencyLevels)
                .HasForeignKey(e => new { e.PropertyId, e.CompetencyId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies");

            // Because PropertyId is shared across every foreign key, the competency, proficiency
            // level and passing score must all belong to the same property.
            entity.HasOne<Domain.ProficiencyLevels.ProficiencyLevel>()
                .WithMany()
                .HasForeignKey(e => new { e.PropertyId, e.ProficiencyLevelId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels");

            entity.HasIndex(e => new { e.PropertyId, e.ProficiencyLevelId })
                .HasDatabaseName("IX_ProficiencyLevel");

            // PropertyId, PassingScoreScaleId and PassingScore are matched in this order against
            // the RatingScaleScore primary key.
            entity.HasOne<Domain.RatingScales.RatingScaleScore>()
                .WithMany()
                .HasForeignKey(e => new { e.PropertyId, e.PassingScoreScaleId, e.PassingScore })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");

            entity.HasIndex(e => new { e.PropertyId, e.PassingScoreScaleId, e.PassingScore })
                .HasDatabaseName("IX_PassingScore");

            // Inserts that omit these columns get true from the database.
            entity.Property(b => b.HasEqualWeightIndicators)
                .HasDefaultValue(true);

            entity.Property(b => b.IsActive)
                .HasDefaultValue(true);
        }
    }
}
