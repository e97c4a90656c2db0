/*
 * Maps the SyncState enumeration to the SyncStates lookup table using the same pattern as the
 * other enumeration tables. The helpers supply the column names, the columns are ordered id, name,
 * alternate name, and both names are capped at 20 characters.
 */
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Interfaces
{
    internal class SyncStateConfig : IEntityTypeConfiguration<SyncState>
    {
        public void Configure(EntityTypeBuilder<SyncState> entity)
        {
            entity.ToTable("SyncStates");

            entity.HasKey(e => e.ID);

            // The database never generates the id, so each state's stored key is the id the
            // enumeration itself assigns.
            entity.Property(e => e.ID)
                .HasColumnName(Enumeration.GetIdDatabaseField<SyncState>())
                .HasColumnOrder(0)
                .ValueGeneratedNever();

            entity.Property(e => e.Name)
                .HasColumnName(Enumeration.GetNameDatabaseField<SyncState>())
                .HasColumnOrder(1)
                .HasMaxLength(20);

            entity.Property(e => e.NameAlternate)
                .HasColumnName(Enumeration.GetNameAlternateDatabaseField<SyncState>())
                .HasColumnOrder(2)
                .HasMaxLength(20);
        }
    }
}
