/*
 * Maps Position to the Positions table, keyed by (PropertyId, PositionId). It links to its
 * Property and to a SyncState row, and neither link cascades deletes.
 */
using Sky.WelleRio.Domain.Positions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Properties;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Positions
{
    public class PositionConfig : IEntityTypeConfiguration<Position>
    {
        public void Configure(EntityTypeBuilder<Position> entity)
        {
            entity.ToTable("Positions");

            entity.HasKey(e => new { e.PropertyId, e.PositionId});

            entity.HasOne<Property>().WithMany()
                .HasForeignKey(e => e.PropertyId)
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_Positions_Properties");

            // EF omits IsActive from the insert when it is left at its CLR default, so the
            // database default of true is stored.
            entity.Property(b => b.IsActive).HasDefaultValue(true);

            // NoAction: a SyncState cannot be deleted while any position references it.
            entity.HasOne<SyncState>().WithMany()
                .HasForeignKey(d => d.SyncStateId)
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_Positions_SyncStates");
        }
    }
}
