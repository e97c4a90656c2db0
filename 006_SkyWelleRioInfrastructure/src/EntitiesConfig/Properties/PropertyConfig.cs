/*
 * Maps Property to the Properties table with a single-column key. The Position, collection,
 * proficiency-level and preferences mappings point back to this table. Property itself references
 * a Cluster and a SyncState, and neither reference cascades deletes.
 */
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Repository;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Clusters;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Properties
{
    public class PropertyConfig : IEntityTypeConfiguration<Property>
    {
        public void Configure(EntityTypeBuilder<Property> entity)
        {
            entity.ToTable("Properties");

            entity.HasKey(e => e.PropertyId);

            // The database never generates PropertyId, so each Property must have its id assigned
            // before it is inserted.
            entity.Property(e => e.PropertyId).ValueGeneratedNever();

            // NoAction: a Cluster that still has properties cannot be deleted. IX_Cluster indexes
            // this foreign key for lookups by cluster.
            entity.HasOne<Cluster>().WithMany()
                .HasForeignKey(d => d.ClusterId)
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_Properties_Clusters");

            entity.HasIndex(e => new { e.ClusterId })
                .HasDatabaseName("IX_Cluster");

            // As with Position, a SyncState cannot be deleted while any Property references it.
            entity.HasOne<SyncState>().WithMany()
                .HasForeignKey(d => d.SyncStateId)
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_Properties_SyncStates");
        }
    }
}
