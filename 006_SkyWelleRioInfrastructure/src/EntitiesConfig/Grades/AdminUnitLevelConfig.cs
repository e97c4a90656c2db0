/*
 * Maps AdminUnitLevel to AdminUnitLevels with the key (PropertyId, LevelNumber), so level numbers
 * repeat across properties; AppraisalRule points here through (PropertyId, AdminUnitLevelNumber).
 * Deleting a property is not cascaded to its levels.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.AdminUnits;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Grades;

public class AdminUnitLevelConfig : IEntityTypeConfiguration<AdminUnitLevel>
{
    public void Configure(EntityTypeBuilder<AdminUnitLevel> entity)
    {
        entity.ToTable("AdminUnitLevels");

        entity.HasKey(e => new { e.PropertyId, e.LevelNumber });

        entity.HasOne<Domain.Properties.Property>()
            .WithMany()
            .HasForeignKey(e => e.PropertyId)
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AdminUnitLevels_Properties");
    }
}
