/*
 * Maps CompetencyIndicator rows, each keyed by property, competency, proficiency level and
 * indicator, and ties them to their CompetencyProficiencyLevel so they load through its Indicators
 * collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Competencies;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Competencies
{
    public class CompetencyIndicatorConfig : IEntityTypeConfiguration<CompetencyIndicator>
    {
        public void Configure(EntityTypeBuilder<CompetencyIndicator> entity)
        {
            entity.ToTable("CompetencyIndicators");

            entity.HasKey(e => new { e.PropertyId, e.CompetencyId, e.ProficiencyLevelId, e.IndicatorId });

            // The column order follows the key order and only shapes the table when migrations
            // create it.
            entity.Property(e => e.PropertyId)
                .HasColumnOrder(0);

            entity.Property(e => e.CompetencyId)
                .HasColumnOrder(1);

            entity.Property(e => e.ProficiencyLevelId)
                .HasColumnOrder(2);

            entity.Property(e => e.IndicatorId)
                .HasColumnOrder(3);

            // The foreign key is the first three primary key columns, so the primary key index
            // already serves it and no separate index is declared.
            entity.HasOne<CompetencyProficiencyLevel>()
                .WithMany(e => e.Indicators)
                .HasForeignKey(e => new { e.PropertyId, e.CompetencyId, e.ProficiencyLevelId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");

            entity.Property(b => b.AcceptNAAnswer)
                .HasDefaultValue(false);
        }
    }
}
