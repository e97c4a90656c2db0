/*
 * Maps competency categories to the CompetencyCategories table with a composite key of PropertyId
 * and CategoryId, so category ids only need to be unique within one property, and links each row
 * to a Property with no cascading delete in the database.
 */
using Sky.WelleRio.Domain.Competencies;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Properties;


namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Competencies;

public class CompetencyCategoryConfig : IEntityTypeConfiguration<CompetencyCategory>
{
    public void Configure(EntityTypeBuilder<CompetencyCategory> entity)
    {
        entity.ToTable("CompetencyCategories");

        entity.HasKey(e => new { e.PropertyId, e.CategoryId });

        entity.HasOne<Property>()
            .WithMany()
            .HasForeignKey(d => d.PropertyId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_CompetencyCategories_Properties");

    }
}
