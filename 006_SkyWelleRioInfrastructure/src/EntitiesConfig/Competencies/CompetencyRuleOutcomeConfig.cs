/*
 * Maps CompetencyRuleOutcome as child rows of a CompetencyRule, keyed by the rule's key plus
 * RuleOutcomeId, with each row naming the competency proficiency level it concerns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.CompetencyRules;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Competencies
{
    public class CompetencyRuleOutcomeConfig : IEntityTypeConfiguration<CompetencyRuleOutcome>
    {
        public void Configure(EntityTypeBuilder<CompetencyRuleOutcome> entity)
        {
            entity.ToTable("CompetencyRuleOutcomes");

            entity.HasKey(e => new { e.PropertyId, e.RuleId, e.RuleOutcomeId });

            // Cascade means that deleting a rule also deletes its outcomes in the database, and EF
            // Core deletes any tracked outcomes along with it.
            entity.HasOne<CompetencyRule>()
                .WithMany(e => e.CompetencyRuleOutcomes)
                .HasForeignKey(e => new { e.PropertyId, e.RuleId })
                .OnDelete(DeleteBehavior.Cascade)
                .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules");

            // NoAction here stops a proficiency level from being deleted while an outcome refers
            // to it.
            entity.HasOne<Domain.Competencies.CompetencyProficiencyLevel>()
                .WithMany()
                .HasForeignKey(e => new { e.PropertyId, e.CompetencyId, e.ProficiencyLevelId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels");

            entity.HasIndex(e => new { e.PropertyId, e.CompetencyId, e.ProficiencyLevelId })
                .HasDatabaseName("IX_ProficiencyLevels");

            // Both flags default to false in the database when an insert leaves them out.
            entity.Property(b => b.MustPass)
                .HasDefaultValue(false);

            entity.Property(b => b.MustPassPreviousLevel)
                .HasDefaultValue(false);
        }
    }
}
