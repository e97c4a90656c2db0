/*
 * Maps Role to the Roles table, keyed by RoleId alone, with a foreign key to Cluster that has no
 * navigation property on either side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Roles;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Roles
{
    public class RoleConfig : IEntityTypeConfiguration<Role>
    {
        public void Configure(EntityTypeBuilder<Role> entity)
        {
            entity.ToTable("Roles");

            // Primary Key
            entity.HasKey(e => new { e.RoleId });

            // With NoAction, a cluster that still has roles cannot be deleted.
            entity.HasOne<Cluster>()
                .WithMany()
                .HasForeignKey(d => d.ClusterId)
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_Roles_Clusters");

            // Serves queries that list roles by cluster.
            entity
                .HasIndex(e => new { e.ClusterId })
                .HasDatabaseName("IX_Cluster");

            // The database supplies true when an insert leaves this column out.
            entity.Property(b => b.IsActive).HasDefaultValue(true);
        }
    }
}
