/*
 * Maps links between an interface's property entry and admin units. Each row is keyed by
 * interface, property and admin unit. Its two composite foreign keys share PropertyId, so a linked
 * admin unit must have the same property id as the interface property it hangs under.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Interfaces;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Interfaces
{
    internal class InterfaceAdminUnitMappingsConfig : IEntityTypeConfiguration<InterfaceAdminUnitMappings>
    {
        public void Configure(EntityTypeBuilder<InterfaceAdminUnitMappings> entity)
        {
            entity.HasKey(e => new
            {
                e.InterfaceId,
                e.PropertyId,
                e.AdminUnitId
            });
            
            // These rows fill InterfaceProperty.InterfaceAdminUnits, and the (InterfaceId,
            // PropertyId) pair must match an existing InterfaceProperty row.
            entity.HasOne<InterfaceProperty>().WithMany(p => p.InterfaceAdminUnits)
                .HasForeignKey(d => new { d.InterfaceId, d.PropertyId })
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_InterfaceAdminUnitMappings_InterfaceProperties");

            entity.HasOne<AdminUnit>().WithMany()
                .HasForeignKey(d => new { d.PropertyId, d.AdminUnitId })
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_InterfaceAdminUnitMappings_AdminUnits");
        }
    }
}
