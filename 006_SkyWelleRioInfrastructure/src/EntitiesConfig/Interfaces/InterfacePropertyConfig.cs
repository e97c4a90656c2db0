using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Properties;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Interfaces
{
    internal class InterfacePropertyConfig : IEntityTypeConfiguration<InterfaceProperty>
    {
        public void Configure(EntityTypeBuilder<InterfaceProperty> entity)
        {
            // Each interface holds a property at most once; the mapping tables hang off this pair.
            entity.HasKey(e => new
            {
                e.InterfaceId,
                e.PropertyId
            });

            // Removing an interface requires deleting its properties first, since the database
            // does not cascade.
            entity.HasOne<Interface>().WithMany(p => p.InterfaceProperties)
                .HasForeignKey(d => new { d.InterfaceId })
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_InterfaceProperties_Interfaces");

            entity.HasOne<Property>()
                .WithMany()
                .HasForeignKey(d => new {d.PropertyId})
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_InterfaceProperties_Properties");

            // The database default applies only when EF omits the column; EF takes the default true
            // as the sentinel, so only true is omitted and a false value is sent.
            entity.Property(b => b.IsActive).HasDefaultValue(true);
        }
    }
}
