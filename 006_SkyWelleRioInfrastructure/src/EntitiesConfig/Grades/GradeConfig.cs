/*
 * Maps Grade to its table with a per-property key and links each grade to its Property and to a
 * SyncState row, both with NoAction.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Properties;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Grades;

public class GradeConfig : IEntityTypeConfiguration<Grade>
{
    public void Configure(EntityTypeBuilder<Grade> entity)
    {
        entity.ToTable("Grades");

        entity.HasKey(e => new { e.PropertyId, e.GradeId });

        entity.HasOne<Property>()
            .WithMany()
            .HasForeignKey(d => d.PropertyId)
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_Grades_Properties");

        // The database default of true applies when EF inserts without a value, which it does when
        // the property holds its CLR default.
        entity.Property(b => b.IsActive).HasDefaultValue(true);

        entity.HasOne<SyncState>()
            .WithMany()
            .HasForeignKey(d => d.SyncStateId)
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_Grades_SyncStates");
    }
}
