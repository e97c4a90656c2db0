/*
 * Maps PositionCollectionItem as the join row between a position collection and a position, with
 * every key scoped by PropertyId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Positions;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Positions
{
    public class PositionCollectionItemConfig : IEntityTypeConfiguration<PositionCollectionItem>
    {
        public void Configure(EntityTypeBuilder<PositionCollectionItem> entity)
        {
            entity.ToTable("PositionCollectionItems");

            entity.HasKey(e => new { e.PropertyId, e.CollectionId, e.PositionId });

            // Deleting a collection also deletes its item rows. PropertyId is part of both foreign
            // keys, so an item can only join a collection and a position that belong to the same
            // property.
            entity.HasOne(d => d.PositionCollection).WithMany(p => p.PositionCollectionItems)
                .HasForeignKey(e => new { e.PropertyId, e.CollectionId })
                .OnDelete(DeleteBehavior.Cascade)
                .HasConstraintName("FK_PositionCollectionItems_PositionCollections");

            // NoAction: a Position that is still listed in any collection cannot be deleted until
            // those item rows are removed.
            entity.HasOne(d => d.Position).WithMany()
                .HasForeignKey(e => new { e.PropertyId, e.PositionId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_PositionCollectionItems_Positions");

            // The key puts CollectionId before PositionId. This index serves lookups of the
            // collections that contain a given position.
            entity.HasIndex(e => new { e.PropertyId, e.PositionId },
                    "IX_Position");
        }
    }
}
