using Sky.WelleRio.Domain.Competencies;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Properties;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Competencies;

/// <summary>
/// Maps competencies, keyed per property like their categories.
/// </summary>
public class CompetencyConfig : IEntityTypeConfiguration<Competency>
{
    public void Configure(EntityTypeBuilder<Competency> entity)
    {
        entity.ToTable("Competencies");

        entity.HasKey(e => new { e.PropertyId, e.CompetencyId });

        entity.HasOne<Property>()
            .WithMany()
            .HasForeignKey(d => d.PropertyId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_Competencies_Properties");

        // Using the shared PropertyId means a competency can only join a category of its own
        // property.
        entity.HasOne<CompetencyCategory>()
            .WithMany()
            .HasForeignKey(d => new { d.PropertyId, d.CategoryId })
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_Competencies_CompetencyCategories");

        entity.HasIndex(e => new { e.PropertyId, e.CategoryId }).HasDatabaseName("IX_CompetencyCategory");

        // EF takes the default true as the sentinel: it omits IsActive on insert only when it is
        // true, so a false is stored as false.
        entity.Property(e => e.IsActive).HasDefaultValue(true);

    }
}
