/*
 * Maps ProficiencyLevel to ProficiencyLevels, keyed by (PropertyId, LevelId). Its Property link
 * does not cascade, and its Color value object is stored inline in the same row.
 */
using Sky.WelleRio.Domain.ProficiencyLevels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Properties;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.ProficiencyLevels
{
    public class ProficiencyLevelConfig : IEntityTypeConfiguration<ProficiencyLevel>
    {
        public void Configure(EntityTypeBuilder<ProficiencyLevel> entity)
        {
            entity.ToTable("ProficiencyLevels");

            entity.HasKey(e => new { e.PropertyId, e.LevelId });

            entity.HasOne<Property>().WithMany()
                .HasForeignKey(e => e.PropertyId)
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_ProficiencyLevels_Properties");

            // Color is an owned type. Its HexCode is stored in this table's column named Color,
            // instead of a separate table or EF's default prefixed name.
            entity.OwnsOne(e => e.Color, a =>
            {
                a.Property(x => x.HexCode).HasColumnName("Color");
            });
        }
    }
}
