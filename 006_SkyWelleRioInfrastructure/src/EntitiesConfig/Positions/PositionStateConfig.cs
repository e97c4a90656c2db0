/*
 * Maps the PositionState enumeration to the PositionStates lookup table. Its rows are the target
 * of the PositionStateId foreign key in the interface position mappings.
 */
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Positions
{
    public class PositionStateConfig : IEntityTypeConfiguration<PositionState>
    {
        public void Configure(EntityTypeBuilder<PositionState> entity)
        {
            entity.ToTable("PositionStates");

            entity.HasKey(e => e.ID);

            // HasColumnOrder puts the id first, then the name and the alternate name, when EF
            // creates the table. The enumeration supplies the id instead of the database
            // generating it.
            entity.Property(e => e.ID)
                .HasColumnName(Enumeration.GetIdDatabaseField<PositionState>())
                .HasColumnOrder(0)
                .ValueGeneratedNever();

            entity.Property(e => e.Name)
                .HasColumnName(Enumeration.GetNameDatabaseField<PositionState>())
                .HasColumnOrder(1)
                .HasMaxLength(20);

            // The alternate name has the same 20-character limit as the name.
            entity.Property(e => e.NameAlternate)
                .HasColumnName(Enumeration.GetNameAlternateDatabaseField<PositionState>())
                .HasColumnOrder(2)
                .HasMaxLength(20);
        }
    }
}
