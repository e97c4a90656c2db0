using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Interfaces;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.AdminUnits
{
    /// <summary>
    /// Configuration for the AdminUnitLevel entity.
    /// </summary>
    internal class AdminUnitLevelConfig : IEntityTypeConfiguration<AdminUnitLevel>
    {
        /// <summary>
        /// Configure the properties and relationships for the <see cref="AdminUnitLevel"/> entity.
        /// </summary>
        /// <param name="entity">The entity type builder.</param>
        public void Configure(EntityTypeBuilder<AdminUnitLevel> entity)
        {
            entity.ToTable("AdminUnitLevels");

            // Level numbers are unique only within one property.
            entity.HasKey(e => new { e.PropertyId, e.LevelNumber });

            // NoAction means a sync state still referenced by levels cannot be deleted.
            entity.HasOne<SyncState>().WithMany()
                .HasForeignKey(d => d.SyncStateId)
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_AdminUnitLevels_SyncStates");
        }
    }
}
