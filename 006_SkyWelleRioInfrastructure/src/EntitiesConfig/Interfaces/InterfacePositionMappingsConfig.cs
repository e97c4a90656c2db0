/*
 * Maps links from an interface's property entry to positions for each position state. The
 * four-column key lets one position appear once per state. Foreign keys point to
 * InterfaceProperty, to Position by property and position id, and to PositionState.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Positions;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Interfaces
{
    internal class InterfacePositionMappingsConfig : IEntityTypeConfiguration<InterfacePositionMappings>
    {
        public void Configure(EntityTypeBuilder<InterfacePositionMappings> entity)
        {
            // For example, (1, 5, 7, 2) and (1, 5, 7, 3) can coexist: they have the same
            // interface, property and position under two states.
            entity.HasKey(e => new
            {
                e.InterfaceId,
                e.PropertyId,
                e.PositionId,
                e.PositionStateId
            });

            entity.HasOne<InterfaceProperty>().WithMany(p => p.InterfacePositions)
                .HasForeignKey(d => new {d.InterfaceId, d.PropertyId})
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_InterfacePositionMappings_InterfaceProperties");

            entity.HasOne<Position>().WithMany()
                .HasForeignKey(d => new {d.PropertyId, d.PositionId})
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_InterfacePositionMappings_Positions");
            
            entity.HasOne<PositionState>().WithMany()
                .HasForeignKey(d => new {d.PositionStateId})
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_InterfacePositionMappings_PositionStates");
        }
    }
}
