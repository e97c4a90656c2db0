using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Interfaces;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Interfaces
{
    public class InterfaceConfig: IEntityTypeConfiguration<Domain.Interfaces.Interface>
    {
        public void Configure(EntityTypeBuilder<Domain.Interfaces.Interface> entity)
        {
            entity.ToTable("Interfaces");

            // The single key column sits in an anonymous type, the same composite shape the
            // dependent tables use.
            entity.HasKey(e => new
            {
                e.InterfaceId
            });
            // No cascade on delete: an interface type or cluster still referenced by interfaces
            // cannot be removed at database level.
            entity.HasOne<InterfaceType>().WithMany()
                .HasForeignKey(d => new { d.InterfaceTypeId })
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_Interfaces_InterfaceTypes");
            
            entity.HasOne<Cluster>().WithMany()
                .HasForeignKey(d => new { d.ClusterId })
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_Interfaces_Clusters");

            // The database fills IsActive with true only when the insert omits it; EF takes the
            // default true as the sentinel and omits only true, so false is stored as false.
            entity.Property(b => b.IsActive).HasDefaultValue(true);
        }
    }
}
