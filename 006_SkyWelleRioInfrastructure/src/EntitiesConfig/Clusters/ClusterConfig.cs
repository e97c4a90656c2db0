/*
 * Maps Cluster entities to the Clusters table for Entity Framework Core, keyed by ClusterId and
 * linked to a Company through CompanyId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Clusters;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Clusters
{
    public class ClusterConfig : IEntityTypeConfiguration<Cluster>
    {
        public void Configure(EntityTypeBuilder<Cluster> entity)
        {
            entity.ToTable("Clusters");

            entity.HasKey(e => e.ClusterId);

            // NoAction makes the database reject deleting a Company that Clusters still reference.
            entity.HasOne<Domain.Companies.Company>()
                .WithMany()
                .HasForeignKey(d => d.CompanyId)
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_Clusters_Companies");

            entity.HasIndex(d => d.CompanyId)
                .HasDatabaseName("IX_Company");
        }
    }
}
