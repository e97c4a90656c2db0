/*
 * Maps PositionCollection to the PositionCollections table. Each collection belongs to one
 * Property, and that link does not cascade: a Property that collections still reference cannot be
 * deleted.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Positions
{
    public class PositionCollectionConfig : IEntityTypeConfiguration<PositionCollection>
    {
        public void Configure(EntityTypeBuilder<PositionCollection> entity)
        {
            entity.ToTable("PositionCollections");

            // With this composite key, a CollectionId only has to be unique within one PropertyId,
            // so the same CollectionId may appear under different properties.
            entity.HasKey(e => new { e.PropertyId, e.CollectionId });

            entity.HasOne<Property>().WithMany()
                .HasForeignKey(e => e.PropertyId)
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_PositionCollections_Properties");
        }
    }
}
