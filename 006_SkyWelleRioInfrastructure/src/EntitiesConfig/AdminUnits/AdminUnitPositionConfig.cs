/*
 * Maps the link rows between admin units and positions, one row per unit and position within a
 * property, and exposes them to AdminUnit through its AdminUnitPositions collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Positions;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.AdminUnits
{
    /// <summary>
    /// Configuration for the AdminUnitPosition entity.
    /// </summary>
    internal class AdminUnitPositionConfig : IEntityTypeConfiguration<AdminUnitPosition>
    {
        /// <summary>
        /// Configure the properties and relationships for the <see cref="AdminUnitPosition"/> entity.
        /// </summary>
        /// <param name="entity">The entity type builder.</param>
        public void Configure(EntityTypeBuilder<AdminUnitPosition> entity)
        {
            entity.ToTable("AdminUnitPositions");

            entity.HasKey(e => new { e.PropertyId, e.AdminUnitId, e.PositionId });

            // No OnDelete is set and the key columns are required, so EF Core's convention makes
            // both links cascade: removing a unit or a position removes its link rows.
            entity.HasOne<AdminUnit>()
                .WithMany(e => e.AdminUnitPositions)
                .HasForeignKey(e => new { e.PropertyId, e.AdminUnitId })
                .HasConstraintName("FK_AdminUnitPositions_AdminUnits");

            entity.HasOne<Position>()
                .WithMany()
                .HasForeignKey(e => new { e.PropertyId, e.PositionId })
                .HasConstraintName("FK_AdminUnitPositions_Positions");
            // The key already starts with PropertyId, AdminUnitId, so only the position side needs
            // its own index.
            entity.HasIndex(e => new { e.PropertyId, e.PositionId }).HasDatabaseName("IX_Position");

            entity.Property(b => b.IsActive).HasDefaultValue(true);
        }
    }
}
