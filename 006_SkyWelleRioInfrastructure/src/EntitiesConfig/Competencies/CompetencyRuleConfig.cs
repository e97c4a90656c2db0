/*
 * Maps CompetencyRule, keyed by PropertyId and RuleId, and links it to a Property and to the admin
 * unit, position, position collection, position state, grade and grade collection it references,
 * with a named index on each of those links. Every foreign key uses NoAction, so a referenced row
 * cannot be deleted while a rule points at it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.CompetencyRules;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Competencies
{
    public class CompetencyRuleConfig : IEntityTypeConfiguration<CompetencyRule>
    {
        public void Configure(EntityTypeBuilder<CompetencyRule> entity)
        {
            entity.ToTable("CompetencyRules");

            // PropertyId leads the key, so the key's index also serves the Properties foreign key
            // below.
            entity.HasKey(e => new { e.PropertyId, e.RuleId });

            entity.HasOne<Domain.Properties.Property>()
                .WithMany()
                .HasForeignKey(e => e.PropertyId)
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_CompetencyRules_Properties");

            // Each composite foreign key pairs PropertyId with the target id, so a rule can only
            // reference rows of its own property.
            entity.HasOne<Domain.AdminUnits.AdminUnit>()
                .WithMany()
                .HasForeignKey(e => new { e.PropertyId, e.AdminUnitId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_CompetencyRules_AdminUnits");

            // These indexes lead with PropertyId, so lookups of rules by property and target can
            // use them.
            entity.HasIndex(e => new { e.PropertyId, e.AdminUnitId })
                .HasDatabaseName("IX_AdminUnit");

            entity.HasOne<Domain.Positions.Position>()
                .WithMany()
                .HasForeignKey(e => new { e.PropertyId, e.PositionId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_CompetencyRules_Positions");

            entity.HasIndex(e => new { e.PropertyId, e.PositionId })
                .HasDatabaseName("IX_Position");

            entity.HasOne<Domain.Positions.PositionCollection>()
                .WithMany()
                .HasForeignKey(e => new { e.PropertyId, e.PositionCollectionId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_CompetencyRules_PositionCollections");

            entity.HasIndex(e => new { e.PropertyId, e.PositionCollectionId })
                .HasDatabaseName("IX_PositionCollection");

            // Unlike the other links, this key leaves out PropertyId and matches a PositionState
            // key of one column.
            entity.HasOne<Domain.Positions.PositionState>()
                .WithMany()
                .HasForeignKey(e => new { e.PositionStateId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_CompetencyRules_PositionStates");

            // The explicit name replaces the one EF Core would otherwise build from the table and
            // column names.
            entity.HasIndex(e => new { e.PositionStateId })
                .HasDatabaseName("IX_PositionState");

            entity.HasOne<Domain.Grades.Grade>()
                .WithMany()
                .HasForeignKey(e => new { e.PropertyId, e.GradeId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_CompetencyRules_Grades");

            entity.HasIndex(e => new { e.PropertyId, e.GradeId })
                .HasDatabaseName("IX_Grade");

            entity.HasOne<Domain.Grades.GradeCollection>()
                .WithMany()
                .HasForeignKey(e => new { e.PropertyId, e.GradeCollectionId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_CompetencyRules_GradeCollections");

            entity.HasIndex(e => new { e.PropertyId, e.GradeCollectionId })
                .HasDatabaseName("IX_GradeCollection");

            // Rows inserted without this column get true from the database default.
            entity.Property(b => b.HasEqualWeightCompetencies)
                .HasDefaultValue(true);
        }
    }
}
