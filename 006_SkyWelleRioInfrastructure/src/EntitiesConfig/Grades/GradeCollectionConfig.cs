/*
 * Maps GradeCollection to its table with a key of PropertyId plus CollectionId, so collection ids
 * are scoped per property, and links each collection to its Property row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Properties;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Grades;

public class GradeCollectionConfig : IEntityTypeConfiguration<GradeCollection>
{
    public void Configure(EntityTypeBuilder<GradeCollection> entity)
    {
        entity.ToTable("GradeCollections");

        entity.HasKey(e => new { e.PropertyId, e.CollectionId });

        // NoAction means a property that still has collections cannot be deleted.
        entity.HasOne<Property>()
            .WithMany()
            .HasForeignKey(d => d.PropertyId)
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_GradeCollections_Properties");
    }
}
